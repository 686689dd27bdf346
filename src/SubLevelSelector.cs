using UnityEngine;

public class SubLevelSelector : MonoBehaviour
{
	[Header("Margins")]
	public Transform m_LeftMargin;
	public Transform m_RightMargin;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
