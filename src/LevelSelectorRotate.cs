/*
 * Holds inspector-set level data (environment, mission, name and rotate flag) with no behaviour.
 */
using UnityEngine;

public class LevelSelectorRotate : MonoBehaviour {

	[Header("Level Properties")]
	public int	m_EnvironmentNumber;
	public int	m_MissionNumber;
	public string m_LevelName;

	[Header("OnStart")]
	public bool isRotate;

}
