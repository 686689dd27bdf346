using UnityEngine;

public class KucingScript : MonoBehaviour {

	[Header("Properties")]
	[HideInInspector]
	public GameObject m_Food;


	private Animator m_Animator;

	// Use this for initialization
	void Start () {
		m_Animator = this.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

		if(m_Food != null) {
			// The trigger is set every frame while a food object is assigned, so the walk
			// animation keeps being requested until the food reference is cleared.
			m_Animator.SetTrigger("Jalan");
		}

	}
}
