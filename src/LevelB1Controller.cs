/*
 * Runs a level's scripted opening. Once StartIntroAnimation is called, a coroutine plays the intro
 * music and sends the shared main camera through three timed moves between pairs of intro
 * transforms, while Update does the interpolation each frame. The coroutine and Update share the
 * m_Cam* fields: the coroutine writes start, end and duration and raises m_CamMove, and Update
 * advances the time and clears the flag at the end. The coroutine polls that flag before setting
 * up the next move. After the last move, GameStart switches to normal music, sets a 240-second
 * timer and puts the game into normal play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelB1Controller : MonoBehaviour {

	[Header("Intro Animation")]
	public Transform m_IntroCamera1;
	public Transform m_IntroCamera2;
	public Transform m_IntroCamera3;
	public Transform m_IntroCamera4;
	public Transform m_IntroCamera5;
	public Transform m_IntroCamera6;
	public GameObject m_AngryBoss;
	public AudioClip m_BGM;
	public AudioClip m_SekretarisGenit;
	public AudioClip m_AngryBossSound;

	[Header("Gameplay")]
	public Transform m_InitialCameraTransform;

	[Header("Level Properties")]
	public GameObject m_Player;
	public GameObject m_PlayerHand;
	public GameObject m_Sekretaris;
	public GameObject m_Boss;


	// Transition
	bool			m_CamMove;
	Vector3			m_CamStartPosition;
	Vector3			m_CamEndPosition;
	Quaternion		m_CamStartRotation;
	Quaternion		m_CamEndRotation;
	float			m_CamMoveTime;
	float			m_CamMoveTimeTotal;


	// Use this for initialization
	void Start () {

		// The level begins in the intro state and only moves to normal play when GameStart runs at
		// the end of the intro.
		GlobalGameVariables.m_GameController.m_GameState = GameController.GameState.gsIntroAnimation;
		
	}
	
	// Update is called once per frame
	void Update () {

		// Transitioning
		if(m_CamMove) {

			m_CamMoveTime += Time.deltaTime;
			// Lerp clamps its fraction to 1, so the last frame lands exactly on the end pose even
			// if time overshoots; for example, 2 s into a 4 s move the fraction is 0.5, halfway.
			GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = Vector3.Lerp(m_CamStartPosition, m_CamEndPosition, m_CamMoveTime / m_CamMoveTimeTotal);
			GlobalGameVariables.m_MainGameController.m_MainCamera.transform.rotation = Quaternion.Lerp(m_CamStartRotation, m_CamEndRotation, m_CamMoveTime / m_CamMoveTimeTotal);

			if(m_CamMoveTime >= m_CamMoveTimeTotal) {
				m_CamMove = false;
			}

		}

	}


	public void StartIntroAnimation() {

		StartCoroutine(IntroAnimationRoutine());

	}

	IEnumerator IntroAnimationRoutine() {

		GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = m_BGM;
		GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();

		// Only the first move snaps the camera to its start; later moves begin wherever Update's
		// first Lerp puts them, which is next to their start transform.
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = m_IntroCamera1.position;
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.rotation = m_IntroCamera1.rotation;
		m_CamStartPosition = m_IntroCamera1.transform.position;
		m_CamEndPosition = m_IntroCamera2.transform.position;
		m_CamStartRotation = m_IntroCamera1.transform.rotation;
		m_CamEndRotation = m_IntroCamera2.transform.rotation;
		m_CamMoveTimeTotal = 4.0f;
		m_CamMoveTime = 0.0f;
		m_CamMove = true;

		// Polls every 0.1 s, so the next step can begin up to about 0.1 s after the move has
		// ended.
		while(m_CamMove) {
			yield return new WaitForSeconds(0.1f);
		}

		// Set Position and Rotation
		m_CamStartPosition = m_IntroCamera3.transform.position;
		m_CamEndPosition = m_IntroCamera4.transform.position;
		m_CamStartRotation = m_IntroCamera3.transform.rotation;
		m_CamEndRotation = m_IntroCamera4.transform.rotation;
		m_CamMoveTimeTotal = 4.0f;
		m_CamMoveTime = 0.0f;
		m_CamMove = true;

		Animation m_SekAnim = m_Sekretaris.GetComponent<Animation>();
		m_SekAnim.Play("intro_ingame_sekertaris_goda");
		GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_SekretarisGenit);

		while(m_CamMove) {
			yield return new WaitForSeconds(0.1f);
		}

		// Played once the second move finishes, just before the final, longer 6-second move.
		GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_AngryBossSound);

		// Set Position and Rotation
		m_CamStartPosition = m_IntroCamera5.transform.position;
		m_CamEndPosition = m_IntroCamera6.transform.position;
		m_CamStartRotation = m_IntroCamera5.transform.rotation;
		m_CamEndRotation = m_IntroCamera6.transform.rotation;
		m_CamMoveTimeTotal = 6.0f;
		m_CamMoveTime = 0.0f;
		m_CamMove = true;

		while(m_CamMove) {
			yield return new WaitForSeconds(0.1f);
		}

		GameStart();

	}

	public void GameStart() {

		GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = GlobalGameVariables.m_GameController.m_NormalBGM;
		GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();

		GlobalGameVariables.m_GameController.__TimeInSeconds = 240; // Set Total Time = 240 Seconds = 4 Minutes

		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = m_InitialCameraTransform.transform.position;
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.rotation = m_InitialCameraTransform.transform.rotation;

		// The main controller's GameStart runs while the state is still the intro state; normal
		// play is set only after it returns.
		GlobalGameVariables.m_MainGameController.GameStart();

		GlobalGameVariables.m_GameController.m_GameState = GameController.GameState.gsPlayNormalTime;
	
	}

	public void DestroyLevel() {

		// Destroying the level object also removes this controller, so a running intro coroutine
		// stops with it.
		Destroy(this.gameObject);

	}

}
