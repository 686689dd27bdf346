/*
 * Runs the third level in the same way as the others. Start sets the intro state, and
 * StartIntroAnimation attaches the camera to the intro rig and plays the block's Animation until
 * it finishes or the shared skip flag turns false. GameStart then detaches and places the camera,
 * starts the music and a 90-second countdown, and positions the characters. It also switches on
 * the three level props and hands over to MainGameController.
 */
using UnityEngine;
using System.Collections;


public class LevelA3Controller : MonoBehaviour
{

	[Header("Intro Animation")]
	public GameObject m_Intro_Animation_Block;
	public Transform m_IntroCameraBox;


	[Header("Gameplay")]
	public Transform m_InitialCameraTransform;
	public Transform m_InitialBowoTransform;

	[Header("Level Properties")]
	public GameObject m_StickXBOX;
	public GameObject m_Piring;
	public GameObject m_Sendok;
	public Material m_BajuBowoMat;
	public Sprite m_LooseImage;

	[Header("Level Objective(s)")]
	public string[] m_ObjectiveHint;
	public Transform m_ObjectivePos;


	[Header("Easter Eggs")]
	public GameObject[] m_EasterEggs;


	[Header("Weapons")]
	public GameObject[] m_Weapons;
	public int[] m_WeaponsCount;

	[Header("Bowo Animation")]
	public RuntimeAnimatorController m_BowoLevelAnimator;
	public Transform m_BowoZoomInWinTransform;


	ParticleSystem.MainModule mm;

	// Use this for initialization
	void Start()
	{
		// GameStart later switches this state to gsPlayNormalTime.
		GlobalGameVariables.m_GameController.m_GameState = GameController.GameState.gsIntroAnimation;
	}

	// Update is called once per frame
	void Update()
	{
	}


	public void StartIntroAnimation()
	{
		// The camera is parented before the coroutine starts, so it follows m_IntroCameraBox while
		// the intro plays.
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.SetParent(m_IntroCameraBox);
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localPosition = Vector3.zero;
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

		StartCoroutine(IntroAnimationRoutine());
	}


	IEnumerator IntroAnimationRoutine()
	{
		Animation RuangTVIntroAnimation = m_Intro_Animation_Block.GetComponent<Animation>();
		RuangTVIntroAnimation.Play();
		// Ends when the clip finishes or the flag goes false; the canvas and block are removed
		// either way.
		while (GlobalGameVariables.m_IntroAnimGoPlay && RuangTVIntroAnimation.isPlaying)
			yield return null;

		GlobalGameVariables.m_MainGameController.m_IntroAnimationCanvas.SetActive(false);
		Destroy(m_Intro_Animation_Block);

		//start game
		GameStart();
	}


	public void GameStart()
	{
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.SetParent(null);
		// Clears any scale left from the intro rig after detaching.
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = GlobalGameVariables.m_GameController.m_NormalBGM;
		GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();

		// 1.5 * 60 rounds to 90, so this level's countdown is 90 seconds, shorter than the 120 of
		// the other two levels.
		GlobalGameVariables.m_GameController.__TimeInSeconds = Mathf.RoundToInt(1.5f * 60.0f);

		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = m_InitialCameraTransform.transform.position;
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.rotation = m_InitialCameraTransform.transform.rotation;

		GlobalGameVariables.m_MainGameController.m_PlayerHand.SetActive(true);
		GlobalGameVariables.m_MainGameController.m_Bowo.SetActive(true);
		GlobalGameVariables.m_MainGameController.m_Bowo.transform.position = m_InitialBowoTransform.transform.position;
		GlobalGameVariables.m_MainGameController.m_Bowo.transform.rotation = m_InitialBowoTransform.transform.rotation;

		// The props appear only when play starts, not during the intro.
		m_StickXBOX.SetActive(true);
		m_Piring.SetActive(true);
		m_Sendok.SetActive(true);

		// The game state changes only after MainGameController.GameStart has run.
		GlobalGameVariables.m_MainGameController.GameStart();

		GlobalGameVariables.m_GameController.m_GameState = GameController.GameState.gsPlayNormalTime;
	}

	public void DestroyLevel()
	{
		Destroy(this.gameObject);
	}
}
