/*
 * Runs the first level. Start puts the game in the intro state, and an outside call to
 * StartIntroAnimation runs a coroutine with two parts. Part one shows timed subtitles with the
 * camera on m_Intro1Camera, and part two plays the Animation on the second block. Every wait ends
 * early when the shared skip flag GlobalGameVariables.m_IntroAnimGoPlay turns false. GameStart
 * then places the camera and characters, starts the music and a 120-second countdown, and hands
 * over to MainGameController. First-time players get the tutorial canvas with time frozen until
 * TutorialOKButton.
 */
using UnityEngine;
using System.Collections;

public class LevelA1Controller : MonoBehaviour
{

	[Header("Intro Animation")]
	public GameObject m_Intro1_Animation_Block;
	public GameObject m_Intro2_Animation_Block;
	public Transform m_Intro1Camera;
	public Transform m_Intro2Camera;


	[Header("Gameplay")]
	public Transform m_InitialCameraTransform;
	public Transform m_InitialBowoTransform;

	[Header("Level Properties")]
	public GameObject m_JamWeker;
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



	[Header("Tutorial")]
	public GameObject m_CanvasTutorialHowToPlay;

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


	/// <summary>
	/// Everything after the intro, including GameStart and the tutorial, runs from this coroutine.
	/// </summary>
	public void StartIntroAnimation()
	{
		StartCoroutine(IntroAnimationRoutine());
	}


	IEnumerator IntroAnimationRoutine()
	{
		m_Intro1_Animation_Block.SetActive(true);
		// In part one, the skip button appears only for players who have finished the tutorial.
		GlobalGameVariables.m_MainGameController.m_AnimationSkipButton.SetActive(GlobalGameVariables._Tutorial1Complete);

		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.SetParent(m_Intro1Camera);
		// A zero local position and a 180-degree yaw put the camera at the rig's origin, turned
		// half round from the rig's facing.
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localPosition = Vector3.zero;
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

		GlobalGameVariables.m_MainGameController.m_IntroSubtitle.gameObject.SetActive(true);

		GlobalGameVariables.m_MainGameController.m_IntroSubtitle.text = "Hey.... look at him!";
		float _StartTime = Time.time;
		// Each wait ends after its seconds or as soon as the flag goes false, and the nested ifs
		// then skip every remaining subtitle. The waits use Time.time, so they follow the time
		// scale.
		while ((GlobalGameVariables.m_IntroAnimGoPlay) && (Time.time - _StartTime <= 3))
			yield return null;

		if (GlobalGameVariables.m_IntroAnimGoPlay)
		{
			GlobalGameVariables.m_MainGameController.m_IntroSubtitle.text = "The laziest man on earth alive";
			_StartTime = Time.time;
			while ((GlobalGameVariables.m_IntroAnimGoPlay) && (Time.time - _StartTime <= 3))
				yield return null;

			if (GlobalGameVariables.m_IntroAnimGoPlay)
			{
				GlobalGameVariables.m_MainGameController.m_IntroSubtitle.text = "His name is Bowo";
				_StartTime = Time.time;
				while ((GlobalGameVariables.m_IntroAnimGoPlay) && (Time.time - _StartTime <= 3))
					yield return null;

				if (GlobalGameVariables.m_IntroAnimGoPlay)
				{
					GlobalGameVariables.m_MainGameController.m_IntroSubtitle.text = "People call him Sluggard, because he always sleeping all day long";
					_StartTime = Time.time;
					while ((GlobalGameVariables.m_IntroAnimGoPlay) && (Time.time - _StartTime <= 7))
						yield return null;

					if (GlobalGameVariables.m_IntroAnimGoPlay)
					{
						GlobalGameVariables.m_MainGameController.m_IntroSubtitle.text = "Oow boy, I have done everything to wake him up";

						_StartTime = Time.time;
						while ((GlobalGameVariables.m_IntroAnimGoPlay) && (Time.time - _StartTime <= 5))
							yield return null;

						if (GlobalGameVariables.m_IntroAnimGoPlay)
						{
							GlobalGameVariables.m_MainGameController.m_IntroSubtitle.text = "But I always fail";

							_StartTime = Time.time;
							while ((GlobalGameVariables.m_IntroAnimGoPlay) && (Time.time - _StartTime <= 2.5f))
								yield return null;

							if (GlobalGameVariables.m_IntroAnimGoPlay)
							{
								GlobalGameVariables.m_MainGameController.m_IntroSubtitle.text = "So, lets find a way to make him awake!";

								_StartTime = Time.time;
								while ((GlobalGameVariables.m_IntroAnimGoPlay) && (Time.time - _StartTime <= 5.5f))
									yield return null;

								if (GlobalGameVariables.m_IntroAnimGoPlay)
								{
									GlobalGameVariables.m_MainGameController.m_IntroSubtitle.text = string.Empty;
									// This last two-second pause is not cut short by the flag.
									yield return new WaitForSeconds(2);
								}
							}
						}
					}
				}
			}
		}


		GlobalGameVariables.m_MainGameController.m_IntroSubtitle.gameObject.SetActive(false);

		// Re-arming the flag keeps a skip during part one from also skipping part two.
		GlobalGameVariables.m_IntroAnimGoPlay = true;
		Destroy(m_Intro1_Animation_Block);

		// From here on, the skip button is shown to every player.
		GlobalGameVariables.m_MainGameController.m_AnimationSkipButton.SetActive(true);

		m_Intro2_Animation_Block.SetActive(true);
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.SetParent(m_Intro2Camera);
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localPosition = Vector3.zero;
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

		Animation KamarIntroAnimation = m_Intro2_Animation_Block.GetComponent<Animation>();
		KamarIntroAnimation.Play();
		// Ends when the clip finishes or the flag goes false.
		while ((GlobalGameVariables.m_IntroAnimGoPlay) && (KamarIntroAnimation.isPlaying))
			yield return null;

		GlobalGameVariables.m_MainGameController.m_IntroAnimationCanvas.SetActive(false);
		Destroy(m_Intro2_Animation_Block);

		//start game
		GameStart();

		if (GlobalGameVariables._Tutorial1Complete)
		{
			Destroy(m_CanvasTutorialHowToPlay);
		}
		else
		{
			// A time scale of 0 holds gameplay until TutorialOKButton sets it back to 1.
			Time.timeScale = 0;
			m_CanvasTutorialHowToPlay.SetActive(true);
		}

	}

	public void TutorialOKButton()
	{
		GlobalGameVariables._Tutorial1Complete = true;
		// Stores 1 under Tut1 in PlayerPrefs, so the choice persists beyond this session.
		PlayerPrefs.SetInt("Tut1", 1);

		Destroy(m_CanvasTutorialHowToPlay);

		Time.timeScale = 1;
	}


	public void GameStart()
	{
		// Detaching keeps the camera's world scale, which can carry any rig scale; setting
		// localScale to 1 removes it.
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.SetParent(null);
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = GlobalGameVariables.m_GameController.m_NormalBGM;
		GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();

		// 2 * 60 gives a 120-second countdown.
		GlobalGameVariables.m_GameController.__TimeInSeconds = 2 * 60.0f;

		m_JamWeker.SetActive(true);

		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = m_InitialCameraTransform.transform.position;
		GlobalGameVariables.m_MainGameController.m_MainCamera.transform.rotation = m_InitialCameraTransform.transform.rotation;

		GlobalGameVariables.m_MainGameController.m_PlayerHand.SetActive(true);
		GlobalGameVariables.m_MainGameController.m_Bowo.SetActive(true);
		GlobalGameVariables.m_MainGameController.m_Bowo.transform.position = m_InitialBowoTransform.transform.position;
		GlobalGameVariables.m_MainGameController.m_Bowo.transform.rotation = m_InitialBowoTransform.transform.rotation;

		// The level objects are placed and activated first, and the state becomes gsPlayNormalTime
		// only after MainGameController.GameStart returns.
		GlobalGameVariables.m_MainGameController.GameStart();

		GlobalGameVariables.m_GameController.m_GameState = GameController.GameState.gsPlayNormalTime;
	}


	public void DestroyLevel()
	{
		Destroy(this.gameObject);
	}
}
