/*
 * A path point with several possible next points. In the editor it draws a yellow line to each of
 * them, plus blue lines showing its right and left widths.
 */
using UnityEngine;



public class ChallengeModeMousePathPoint : MonoBehaviour {
    [Header("Properties")]
    [Range(0f, 1f)]
    public float RightWidth;
    [Range(0f, 1f)]
    public float LeftWidth;
    public GameObject[] m_NextPoints;



	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void Update () {	}

    void OnDrawGizmos()
    {
        
            Gizmos.color = Color.yellow;
            for (int i = 0; i < m_NextPoints.Length; i++)
            {
                Gizmos.DrawLine(transform.position, m_NextPoints[i].transform.position);
            }

            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, transform.position + transform.right * RightWidth);
            // The left width is drawn along the negative right axis.
            Gizmos.DrawLine(transform.position, transform.position + transform.right * -LeftWidth);
    }
}
