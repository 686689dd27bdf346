/*
 * Holds one path point's side widths and its next point. In the editor it draws a yellow line to
 * the next point when one is set.
 */
using UnityEngine;



public class ChallengeModeMousePath : MonoBehaviour {
    [Header("Properties")]
    [Range(0f, 1f)]
    public float RightWidth;
    [Range(0f, 1f)]
    public float LeftWidth;
    public GameObject m_NextPoint;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrawGizmos()
    {
        if (m_NextPoint != null)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(transform.position, m_NextPoint.transform.position);
        }
    }
}
