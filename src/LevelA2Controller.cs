/*
 * Runs the second level. Start puts the game in the intro state, and StartIntroAnimation puts the
 * camera on the intro rig and plays the block's Animation until it ends or the shared skip flag
 * turns false. GameStart then sets the camera, music, 120-second timer, characters and the four
 * level props, and hands over to MainGameController. After that, Update darkens the m_AsapKompor
 * particles as time passes.
 */
using UnityEngine;
using System.Collections;

public class LevelA2Controller : MonoBehaviour
{
	private const int _TIME_SECONDS = 120;

	[Header("Intro Animation")]
	public GameObject m_Intro_Animation_Block;
	public Transform m_IntroCameraBox;

	[Header("Gameplay")]
	public Transform m_InitialCameraTransform;
	public Transform m_InitialBowoTransform;

	[Header("Level Properties")]
	public GameObject m_Kucing;
	public GameObject m_Spatula;
	public GameObject m_Teflon;
	public GameObject m_TelurCeplok;
	public ParticleSystem m_AsapKompor;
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

	bool m_GameStart;
	/// <summary>
	/// Seconds since GameStart, used to set the smoke alpha.
	/// </summary>
	float Kegosongan;

	/// <summary>
	/// Cached in Start; writing startColor through this module changes the particle system itself.
	/// </summary>
	ParticleSystem.MainModule mm;

	// Use this for initialization
	void Start()
	{
		Kegosongan = 0.0f;

		GlobalGameVariables.m_GameController.m_GameState = GameController.GameState.gsIntroAnimation;

		mm = m_AsapKompor.main;
	}

	// Update is called once per frame
	void Update()
	{
		if (m_GameStart)
		{
			Kegosongan += Time.deltaTime;
			// Alpha rises linearly: 60 s gives 0.25, the full 120-second round gives 0.5, and it
			// reaches 1 only at 240 s. Only newly emitted particles take the colour.
			mm.startColor = new Color(0, 0, 0, Kegosongan / 240);
		}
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
		Animation DapurIntroAnimation = m_Intro_Animation_Block.GetComponent<Animation>();
		DapurIntroAnimation.Play();
		while (GlobalGameVariables.m_IntroAnimGoPlay && DapurIntroAnimation.isPlaying)
			yield return null;

		// The intro canvas is hidden and the block destroyed whether the clip ended or was
		// skipped.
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

		// The countdown starts at 120 seconds.
		GlobalGameVariables.m_GameController.__TimeInSeconds = _TIME_SECONDS;

		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = m_InitialCameraTransform.transform.position;
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.rotation = m_InitialCameraTransform.transform.rotation;

		GlobalGameVariables.m_MainGameController.m_PlayerHand.SetActive(true);
		GlobalGameVariables.m_MainGameController.m_Bowo.SetActive(true);
		GlobalGameVariables.m_MainGameController.m_Bowo.transform.position = m_InitialBowoTransform.transform.position;
		GlobalGameVariables.m_MainGameController.m_Bowo.transform.rotation = m_InitialBowoTransform.transform.rotation;

		// The level props are switched on only when play starts, not during the intro.
		m_Kucing.SetActive(true);
		m_Spatula.SetActive(true);
		m_Teflon.SetActive(true);
		m_TelurCeplok.SetActive(true);

		GlobalGameVariables.m_MainGameController.GameStart();

		GlobalGameVariables.m_GameController.m_GameState = GameController.GameState.gsPlayNormalTime;

		// Starts the smoke darkening in Update.
		m_GameStart = true;
	}

	public void DestroyLevel()
	{
		Destroy(this.gameObject);
	}
}
