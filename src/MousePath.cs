/*
 * Moves a mouse object along a chain of waypoints at constant speed and draws that chain in the
 * editor. PlayMousePath starts a walk only when none is running. The coroutine places the mouse at
 * this object's pose, walks each segment, then hides the mouse and allows the next play.
 */
using UnityEngine;

public class MousePath : MonoBehaviour
{
    public enum MouseTransition : int
    {
        mtIdle1s,
        mtIdle2s,
        mtIdle3s,
        mtWalk,
        mtRun,
        mtJump,
        mtGone
    }

    [Header("Properties")]
    [SerializeField]
    private GameObject theMouse;
    [SerializeField]
    private Transform[] m_Paths;
    [SerializeField]
    private MouseTransition[] m_Transitions;
    [SerializeField]
    private float MouseSpeed = 1f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    bool isNotPlaying = true;
    public void PlayMousePath()
    {
        if(isNotPlaying)
        {
            isNotPlaying = false;
            StartCoroutine(_StartMousePath());
        }
    }

    System.Collections.IEnumerator _StartMousePath()
    {
        theMouse.transform.SetPositionAndRotation(transform.position, transform.rotation);
        theMouse.SetActive(true);

        Vector3 PrevPos = transform.position;

        for (int i = 0; i < m_Paths.Length; i++)
        {
            float dist = Vector3.Distance(PrevPos, m_Paths[i].position);

            float _StartTime = Time.time;
            // Segment time is length over speed: 3 units at MouseSpeed 1.5 take 2 seconds.
            float WalkTime = dist / MouseSpeed;

            while (Time.time - _StartTime <= WalkTime)
            {
                // Vector3.Lerp clamps its fraction to 1, so the last frame of a segment cannot
                // overshoot the waypoint.
                theMouse.transform.position = Vector3.Lerp(PrevPos, m_Paths[i].position, (Time.time - _StartTime) / WalkTime);
                yield return new WaitForEndOfFrame();
            }

            PrevPos = m_Paths[i].position;
            // The mouse turns to each waypoint's rotation only on arriving there, not during the
            // walk.
            theMouse.transform.rotation = m_Paths[i].rotation;
        }

        theMouse.SetActive(false);

        isNotPlaying = true;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Vector3 prevPos = transform.position;
        for (int i = 0; i < m_Paths.Length; i++)
        {
            Gizmos.DrawLine(prevPos, m_Paths[i].position);
            prevPos = m_Paths[i].position;
        }
    }
}
