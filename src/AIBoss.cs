/*
 * Moves a boss along a chain of waypoints. Update moves its position while m_Walking is set and
 * its rotation while m_Turning is set, and both use the shared m_WalkTime/m_WalkTimeTotal timer.
 * Entering the current target's trigger starts a coroutine that may idle, turns toward the next
 * point over 0.2 seconds, then starts a new leg. A slip weapon hit pauses walking while a fall
 * animation plays.
 */
using System.Collections;
using UnityEngine;

public class AIBoss : MonoBehaviour {
    public Transform m_WalkingTarget;
    Animation m_BosAnim;
    bool m_Walking, m_Turning, m_Idling;
    Vector3 m_StartWalkingPos, m_TargetWalkingPos;
    Quaternion m_StartTurningPos, m_TargetTurningPos;
    float m_WalkTime, m_WalkTimeTotal;

	// Use this for initialization
	void Start () {
        m_BosAnim = GetComponent<Animation>();

        m_WalkTime = 0f;
        m_StartWalkingPos = transform.position;
        m_TargetWalkingPos = m_WalkingTarget.position;
        // The first leg's duration is distance over 2, so it moves at 2 units per second; a
        // 10-unit leg takes 5 seconds.
        m_WalkTimeTotal = Vector3.Distance(m_StartWalkingPos, m_TargetWalkingPos) / 2f;
        m_BosAnim.Play("boss_jalan");
        m_Walking = true;
        m_Turning = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (m_Walking)
        {
            // Vector3.Lerp clamps t at 1, so the boss waits at the target until its trigger is
            // entered.
            transform.position = Vector3.Lerp(m_StartWalkingPos, m_TargetWalkingPos, m_WalkTime / m_WalkTimeTotal);
            m_WalkTime += Time.deltaTime;
        }
        else if (m_Turning)
        {
            transform.rotation = Quaternion.Lerp(m_StartTurningPos, m_TargetTurningPos, m_WalkTime / m_WalkTimeTotal);
            m_WalkTime += Time.deltaTime;

            // Clearing m_Turning releases the wait loop in WalkingTurnToNewPoint.
            if (m_WalkTime >= m_WalkTimeTotal)
            {
                m_Turning = false;
            }
        }
	}

    IEnumerator BossFalling()
    {
        m_BosAnim.Play("boss_kepleset");

        // m_WalkTime does not advance while walking is off, so the leg resumes from where the fall
        // began.
        while (m_BosAnim.isPlaying)
        {
            yield return null;
        }

        m_BosAnim.Play("boss_jalan");
        m_Walking = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the current target's trigger counts. The next point and the idle time both come
        // from the waypoint being left.
        if (other.transform == m_WalkingTarget)
        {
            m_WalkingTarget = other.transform.GetComponent<BossWalkPointScript>().GetNextPoint();
            StartCoroutine(WalkingTurnToNewPoint(m_WalkingTarget, other.transform.GetComponent<BossWalkPointScript>().m_IdleTime));
            m_Walking = false;
        }
    }

    IEnumerator WalkingTurnToNewPoint(Transform NewPoint, float IdleTime)
    {
        m_Walking = false;

        if (IdleTime > 0)
        {
            m_BosAnim.Stop();
            m_Idling = true;
            yield return new WaitForSeconds(IdleTime);
            m_Idling = false;
            m_BosAnim.Play("boss_jalan");
        }

        m_StartTurningPos = this.transform.rotation;
        var targetPos = NewPoint.position;
        targetPos.y = this.transform.position.y;
        // Y is flattened to the boss's height, so the turn is only around the vertical axis.
        m_TargetTurningPos = Quaternion.LookRotation(targetPos - this.transform.position);

        m_WalkTime = 0f;
        m_WalkTimeTotal = 0.2f;
        m_Turning = true;

        while (m_Turning)
        {
            yield return null;
        }

        m_WalkTime = 0f;
        m_StartWalkingPos = this.transform.position;
        m_TargetWalkingPos = m_WalkingTarget.position;
        // Later legs divide by 1, so they run at 1 unit per second; a 6-unit leg takes 6 seconds.
        m_WalkTimeTotal = Vector3.Distance(m_StartWalkingPos, m_TargetWalkingPos) / 1f;
        m_Walking = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("Weapon"))
        {
            // Hits while idling at a waypoint or during the turn after it are ignored so a slip
            // cannot restart walking before the turn's new leg is set up.
            if (m_Turning || m_Idling) return;

            switch (collision.transform.GetComponent<WeaponScript>().m_TouchEffect)
            {
                case WeaponScript.WeaponOnTouchEffect.wteNone:

                    break;
                case WeaponScript.WeaponOnTouchEffect.wteSlip:
                    m_Walking = false;
                    Destroy(collision.transform.gameObject);
                    StartCoroutine(BossFalling());
                    break;
                case WeaponScript.WeaponOnTouchEffect.wteBlast:

                    break;
            }
        }
        else
        {

        }

    }
}
