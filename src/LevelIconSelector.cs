/*
 * Sets a level icon's look from a saved score and an unlocked flag; unlocked icons get an enabled
 * button, hidden lock and full colour, locked ones a disabled button, shown lock and grey tint.
 */
using UnityEngine;
using UnityEngine.UI; 

public class LevelIconSelector : MonoBehaviour {

	[Header("Display")]
	public Text 	m_HighestScore;
	public GameObject m_LockIcon;
	public Image	m_LevelImage;


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Initialization(int _Score, bool isActive) {

		if(isActive) {
			m_LevelImage.GetComponent<Button>().enabled = true;
			m_LockIcon.SetActive(false);
			m_LevelImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else {
			m_LevelImage.GetComponent<Button>().enabled = false;
			m_LockIcon.SetActive(true);
			m_LevelImage.color = new Color(0.53f, 0.53f, 0.53f, 1.0f);
		}
		m_HighestScore.text = _Score.ToString("n0");

	}

}
