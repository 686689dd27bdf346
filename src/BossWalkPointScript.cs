using UnityEngine;

/// <summary>
/// A waypoint for AIBoss, handing out its next points in turn and how long the boss idles on
/// arrival.
/// </summary>
public class BossWalkPointScript : MonoBehaviour {
    [Header("Points")]
    public Transform[] NextPoints;
    public float m_IdleTime;
    int m_CurrentNextPoint;
	
    // Use this for initialization
	void Start () {
        m_CurrentNextPoint = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public Transform GetNextPoint()
    {
        // Advances before returning, so the first call returns NextPoints[1], not [0]; with a
        // single entry it always returns [0].
        if (m_CurrentNextPoint < (NextPoints.Length - 1))m_CurrentNextPoint ++;
        else m_CurrentNextPoint = 0;
        return NextPoints[m_CurrentNextPoint];
    }
}
