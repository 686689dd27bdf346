/*
 * Turns physics hits on this collider into low, medium or high hit reports to the game controller.
 * The level depends on this collider's weight setting and the impact speed.
 */
using UnityEngine;

public class ColliderBowoScript : MonoBehaviour {
    [Header("Preff")]
    public EffectWeight m_Effect;
    /// <summary>
    /// Starts above the 0.5-second cooldown, so the first hit counts at once.
    /// </summary>
    float m_LastHitTime = 10f;

    public enum EffectWeight {
        ewLow,
        ewMedium,
        ewHigh
    };

	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void Update ()
    {
        m_LastHitTime += Time.deltaTime;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Hits within 0.5 seconds of the last counted hit are ignored, and only bodies with a
        // Rigidbody count.
        if (m_LastHitTime > 0.5f && collision.rigidbody != null)
        {
            // Near-zero impacts return before the cooldown resets, so they don't block the next
            // real hit.
            if (collision.relativeVelocity.magnitude <= 0.1f) return;
            m_LastHitTime = 0f;

            switch (m_Effect)
            {
                case EffectWeight.ewLow:
                    GlobalGameVariables.m_GameController.BowoHitLow(collision.relativeVelocity.magnitude, collision.rigidbody.mass, collision);
                    break;
                case EffectWeight.ewMedium:
                    // Above 3 units per second the setting's own level is reported, and slower
                    // hits drop one level. The high case works the same way, so a speed-2 hit on a
                    // high collider reports medium.
                    if (collision.relativeVelocity.magnitude > 3f)
                    {
                        GlobalGameVariables.m_GameController.BowoHitMedium(collision.relativeVelocity.magnitude, collision.rigidbody.mass, collision);
                    }
                    else
                    {
                        GlobalGameVariables.m_GameController.BowoHitLow(collision.relativeVelocity.magnitude, collision.rigidbody.mass, collision);
                    }
                    break;
                case EffectWeight.ewHigh:
                    if (collision.relativeVelocity.magnitude > 3f)
                    {
                        GlobalGameVariables.m_GameController.BowoHitHigh(collision.relativeVelocity.magnitude, collision.rigidbody.mass, collision);
                    }
                    else
                    {
                        GlobalGameVariables.m_GameController.BowoHitMedium(collision.relativeVelocity.magnitude, collision.rigidbody.mass, collision);
                    }
                    break;
            }
        }
    }
}
