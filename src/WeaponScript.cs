/*
 * Drives a thrown or fired weapon's physics, sound and hit effects. Start caches the audio source
 * and rigidbody, so it must run before dragging or collisions. Throw enables drag forces, a trail
 * and timed cleanup. Blast weapons run Blast after 3 s. Other bullets destroy themselves one
 * second after their latest collision. OnCollisionEnter records the hit time, stops dragging,
 * plays a sound scaled by impact speed, and picks a hit effect from m_TouchEffect.
 */
using UnityEngine;
using System.Collections;

public class WeaponScript : MonoBehaviour {

	[Header("Properties")]
	public WeaponControlMode m_ControlMode;
	public enum WeaponControlMode{
		wcmThrow,
		wcmShot,
		wcmJoystick,
		wcmIsBullet
	}
	public WeaponOnTouchEffect m_TouchEffect;
	public enum WeaponOnTouchEffect{
		wteNone,
		wteSlip,
		wteBlast,
		wteGlassBreak,
		wteOwnHitAnim
	}
	public GameObject 
		m_FirstObject,
		m_SecondObject,
		m_WeaponHitBowoAnimation;
	public float m_ThrowTiming;
	public int m_BlastPoint = 85;
	public Transform m_ShotStartPoint;

	[Header("Audio")]
	public AudioClip 
		m_BlastAudioEffect,
		m_ThrowAudioEffect;
	AudioSource m_AudioSource;

	bool _CanDrag;
	bool _WeaponHitBowoAnimation;
	public bool _GenerateAngularVelocity = true;

	float m_LastVel, m_LastTimeHit;
	Rigidbody m_RB;

	/// <summary>
	/// float.MaxValue keeps AutoDestroyObject waiting until a first collision records a real time.
	/// </summary>
	float LastCollisionTime = float.MaxValue;
	const float NO_HIT_AUTO_DESTROY_TIMER = 1.0f;

	void Start() {
		m_AudioSource = GetComponent<AudioSource> ();
		m_RB = GetComponent<Rigidbody> ();
		_CanDrag = false;
		_WeaponHitBowoAnimation = m_WeaponHitBowoAnimation != null;
	}

  	void FixedUpdate () {
	}

	public void DragWeapon(Vector3 AddedForce) {
		if (_CanDrag) {
			m_RB.AddForce (AddedForce);
		}
	}

	public void ShotAnimation() {
		this.transform.GetComponentInChildren<Animator> ().SetTrigger ("Shot");
	}

	public void Blast() {
		m_FirstObject.SetActive (false);
		m_RB.isKinematic = true;
		m_SecondObject.SetActive (true);

		// Shake scales the blast points by closeness to the character. Distance is capped at 6,
		// and the factor (6.5 - d)/6 is capped at 1. Example: d = 3.5 gives 0.5, and 85 × 0.5 =
		// 42.5 rounds up to 43. At d ≥ 6 the result is 8.
		int Shake = Mathf.CeilToInt(m_BlastPoint * Mathf.Min((6.5f - Mathf.Min (6.0f,Vector3.Distance (GlobalGameVariables.m_MainGameController.m_Bowo.transform.position,this.transform.position)))/6.0f,1.0f));
		m_AudioSource.volume = 1.0f;
		m_AudioSource.PlayOneShot (m_BlastAudioEffect);
		// m_BlastPoint/5 is integer division, so 85 gives 17.
		GlobalGameVariables.m_GameController.BlastAndShakeCamera (m_BlastPoint/5, Shake);
	}

	public void Throw (){
		_CanDrag = true;
		if (m_ControlMode == WeaponControlMode.wcmThrow||m_ControlMode == WeaponControlMode.wcmIsBullet) {
			m_RB = GetComponent<Rigidbody> ();
			gameObject.GetComponent<TrailRenderer> ().enabled = true;
			// The blue channel drops from 1 at rest to 0 at speed 10 or more, so faster throws
			// start with a yellower trail.
			gameObject.GetComponent<TrailRenderer> ().startColor = new Color (1.0f, 1.0f, Mathf.Max (0.0f, 1.0f - m_RB.velocity.magnitude / 10.0f));
			Invoke ("DisableCollDetection", 2.0f);
			Invoke ("DisableTrailRenderer", 5.0f);
			if (m_TouchEffect == WeaponOnTouchEffect.wteBlast)
				Invoke ("Blast",3.0f);
			else if (m_ControlMode == WeaponControlMode.wcmIsBullet) {
				StartCoroutine( AutoDestroyObject ());
			}
		}
	}

	IEnumerator AutoDestroyObject() {
		// Runs once per frame; each new collision moves the one-second deadline later.
		while (Time.time - LastCollisionTime < NO_HIT_AUTO_DESTROY_TIMER) {
			yield return null;
		}
		Destroy (gameObject);
	}

	public void DisableCollDetection () {
		m_RB.collisionDetectionMode = CollisionDetectionMode.Discrete;
	}

	public void DisableTrailRenderer () {
		gameObject.GetComponent<TrailRenderer> ().enabled = false;
	}

	public void DestroyThisObject () {
		Destroy (gameObject);
	}

	void OnCollisionEnter(Collision collision) {
		LastCollisionTime = Time.time;
		_CanDrag = false;
		if (!m_AudioSource.isPlaying) {
			// An impact speed of 8 or more plays at full volume. A sound that is already playing
			// is not restarted.
			m_AudioSource.volume = Mathf.Min (collision.relativeVelocity.magnitude / 8.0f, 1.0f);
			m_AudioSource.Play ();
		}
		switch (m_TouchEffect) {
			case WeaponOnTouchEffect.wteGlassBreak:
				// The cloud's strength is impact speed divided by 9, capped at 1.
				GlobalGameVariables.m_GameController.PlayCloudAnimation (collision.contacts [0].point, Mathf.Min (collision.relativeVelocity.magnitude / 9.0f, 1.0f));
				// Freezing the body and swapping to the second object shows the broken version
				// where the hit happened. The whole object is destroyed 3 s later.
				m_RB.isKinematic = true;
				m_FirstObject.SetActive (false);
				m_SecondObject.SetActive (true);
				m_SecondObject.transform.eulerAngles = new Vector3 (-90.0f, 0.0f, 0.0f);
				Invoke ("DestroyThisObject",3.0f);
				break;
			case WeaponOnTouchEffect.wteOwnHitAnim:
				// Hits on an object tagged Bowo show the weapon's own hit animation in place of
				// the cloud.
				if (collision.gameObject.CompareTag ("Bowo")) {
					m_WeaponHitBowoAnimation.SetActive (true);
					m_WeaponHitBowoAnimation.transform.eulerAngles = new Vector3 (-90.0f, 0.0f, 0.0f);
				} else {
					GlobalGameVariables.m_GameController.PlayCloudAnimation (collision.contacts [0].point, Mathf.Min (collision.relativeVelocity.magnitude / 9.0f, 1.0f));
				}
				break;
			default:
				GlobalGameVariables.m_GameController.PlayCloudAnimation (collision.contacts [0].point, Mathf.Min (collision.relativeVelocity.magnitude / 9.0f, 1.0f));
				break;
		}
	}
}
