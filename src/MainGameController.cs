/*
 * Drives the gameplay scene: it switches between the level selector and the shared GameController,
 * loads a level prefab from Resources while a loading screen animates, and hands that level's
 * settings to the GameController. A level starts through StartChallengeMode or
 * StartNewStoryModeGame, which run the PreparePrefabFromResource coroutine; then
 * _StartNewChallengeModeGame or _StartNewStoryModeGame instantiates the prefab, copies its fields
 * across and calls the level's StartIntroAnimation. Start publishes this object and the
 * GameController through GlobalGameVariables, which level scripts use to call back into GameStart.
 * GameEnd destroys the level and returns to the selector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainGameController : MonoBehaviour
{
    [Header("Camera")]
    public GameObject m_MainCamera;
    [Header("Audio")]
    public AudioSource m_SFXAudioSource;
    public AudioSource m_BGMAudioSource;

    [SerializeField]
    private AudioClip m_ClickSound;

    public AudioSource m_BowoAudioSource;
    public AudioClip m_AudioBowoHitLow;
    public AudioClip m_AudioBowoHitMedium;
    public AudioClip m_AudioBowoHitHard;

    [Header("Game Roots")]
    public GameObject m_LevelSelectorController;
    public GameObject m_GameController;
    public GameObject m_PlayerHand;
    public GameObject m_Bowo;
    public SkinnedMeshRenderer m_BowoBodyMeshRenderer;

    [Header("Challenge Mode")]
    public GameObject m_ChallengeLock;
    public GameObject m_LittleMousePrefab;
    public GameObject m_LargeMousePrefab;

    [Header("Canvas")]
    [SerializeField]
    private GameObject m_CanvasMessageBox;
    [SerializeField]
    private Text m_MessageBoxText;
    public GameObject m_IntroAnimationCanvas;
    [SerializeField]
    private GameObject m_LoadingCanvas;
    public GameObject m_AnimationSkipButton;
    public Text m_IntroSubtitle;
    [SerializeField]
    private Image m_LoadingImage;
    /// <summary>
    /// Needs at least ten entries, because the loading loop in PreparePrefabFromResource steps
    /// through indices 1 to 9 and then 0.
    /// </summary>
    [SerializeField]
    private Sprite[] m_LoadingSprites;

    [Header("Texts")]
    [SerializeField]
    private Text m_LoadingTipsText;
    [SerializeField]
    private string[] m_GameTipsText;

    [Header("Environment Information")]
    public Text m_EnvBInfo;

    /// <summary>
    /// Environment letter and mission number of the story level to load; they must be set before
    /// StartNewStoryModeGame, since they build the resource name and, after the asynchronous load,
    /// pick the branch in _StartNewStoryModeGame.
    /// </summary>
    [HideInInspector]
    public char CurrentEnv;
    [HideInInspector]
    public int CurrentMission;

    /// <summary>
    /// Root of the instantiated level; GameEnd destroys it when it is set.
    /// </summary>
    [HideInInspector]
    public GameObject NewLevelGenerated;
    private GameController m_GameControllerScript;

    [HideInInspector]
    public LevelSelectorController m_LevelSelectorControllerScript;

    [HideInInspector]
    public Animation m_PlayerHandAnimation;

    [HideInInspector]
    public UnityEngine.SocialPlatforms.ILeaderboard m_Leaderboard;

    /// <summary>
    /// Copy of the body renderer's material array, taken once in Start; story levels replace slot 0
    /// and write the whole array back.
    /// </summary>
    private Material[] m_BowoBodyMaterials;

    /// <summary>
    /// Prefab returned by the last Resources load; the _StartNew methods instantiate it.
    /// </summary>
    private GameObject m_LoadedNewLevelPrefab;

    // Start is called before the first frame update
    void Start()
    {
        /* Challenge Mode Lock Check */
        GlobalGameVariables.bChallengeModeEnabled = PlayerPrefs.GetInt("LevelActB1", 0) == 1;
        // The lock object shows only when the saved flag is not 1, and the default of 0 means a
        // fresh install starts locked.
        m_ChallengeLock.SetActive(!GlobalGameVariables.bChallengeModeEnabled);
        if (GlobalGameVariables.bChallengeModeEnabled)
            m_EnvBInfo.text = "Win 50 level in \"Challenge Mode\" to unlock";

        /* controller */
        m_GameControllerScript = m_GameController.GetComponent<GameController>();
        // Other scripts, including level controllers, reach both controllers through these
        // globals, so this must run before a level calls GameStart.
        GlobalGameVariables.m_MainGameController = this;
        GlobalGameVariables.m_GameController = m_GameControllerScript;

        m_PlayerHandAnimation = m_PlayerHand.GetComponent<Animation>();

        // The scene opens on the level selector.
        m_LevelSelectorController.SetActive(true);
        m_LevelSelectorControllerScript = m_LevelSelectorController.GetComponent<LevelSelectorController>();

        // The Animator lives on Bowo; story levels later swap its runtimeAnimatorController.
        m_GameControllerScript.m_BowoAnimator = GlobalGameVariables.m_MainGameController.m_Bowo.GetComponent<Animator>();

        // Renderer.materials returns a new array, so later edits to this copy take effect only
        // when it is assigned back to the renderer.
        m_BowoBodyMaterials = m_BowoBodyMeshRenderer.materials;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /* Canvas */
    public void ShowMessage(string _Text)
    {
        m_CanvasMessageBox.SetActive(true);
        m_MessageBoxText.text = _Text;
        // Pausing through timeScale also stops scaled timers such as WaitForSeconds until
        // ButtonHideMessageBox sets it back to 1.
        Time.timeScale = 0f;
    }

    public void ButtonHideMessageBox()
    {
        m_CanvasMessageBox.SetActive(false);
        Time.timeScale = 1f;
    }

    /* Leaderboard */
    public void DoLeaderboard()
    {
        // The box, and with it the pause from ShowMessage, appears only when ShowLeaderboard
        // returns some text.
        string _ShowLeaderboardOutput = GlobalGameVariables.ShowLeaderboard();
        if (_ShowLeaderboardOutput != string.Empty)
            ShowMessage(_ShowLeaderboardOutput);
    }

    /* Loading Level */
    IEnumerator LoadSelectedLevel(string SceneName)
    {
        // The coroutine only polls until the load finishes; a load in the default single mode
        // replaces this scene.
        AsyncOperation async = SceneManager.LoadSceneAsync(SceneName);
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /* Game Controller */
    public void BackToMainMenu()
    {
        StartCoroutine(LoadSelectedLevel("MainScreen"));
    }

    public void ClickSound()
    {
        m_SFXAudioSource.PlayOneShot(m_ClickSound);
    }

    public void GameStart()
    {
        // The state is reset before the GameController is activated and started; a caller such as
        // ChallengeModeAController sets the play state only after this returns.
        m_GameControllerScript.m_GameState = GameController.GameState.gsUndefied;
        m_LevelSelectorController.SetActive(false);
        m_GameController.SetActive(true);
        m_GameControllerScript.GameStart();
    }

    public void GameEnd(bool ShowLevelSelect = true)
    {
        // Skipped when no level has been created yet.
        if(NewLevelGenerated != null)
            Destroy(NewLevelGenerated);

        m_Bowo.SetActive(false);

        m_GameControllerScript.m_GameState = GameController.GameState.gsUndefied;
        m_GameController.SetActive(false);

        // Passing false ends the game without showing the selector, leaving the caller to choose
        // what is shown next.
        m_LevelSelectorController.SetActive(ShowLevelSelect);

        // Asks Unity to free loaded assets that nothing references any more once the level is
        // destroyed.
        Resources.UnloadUnusedAssets();
    }

    public void SkipIntroAnimation()
    {
        ClickSound();
        // Clears the flag that _StartNewStoryModeGame sets before an intro plays.
        GlobalGameVariables.m_IntroAnimGoPlay = false;
    }

    IEnumerator PreparePrefabFromResource(string ResourceName)
    {
        // The selector is hidden and the loading screen shown before the load begins, so the
        // loading canvas covers the whole wait.
        m_LevelSelectorController.SetActive(false);

        m_LoadingCanvas.SetActive(true);

        switch (GlobalGameVariables.m_GameMode)
        {
            case GlobalGameVariables.GameMode.gmStoryMode:
                // Both modes pick one random tip; Random.Range with int arguments excludes the
                // upper bound, so any index from 0 to Length - 1 can come up.
                m_LoadingTipsText.text = m_GameTipsText[Random.Range(0, m_GameTipsText.Length)];
                break;
            case GlobalGameVariables.GameMode.gmChallengeMode:
                m_LoadingTipsText.text = m_GameTipsText[Random.Range(0, m_GameTipsText.Length)];
                break;
        }

        int _SpriteIdx = 1;
        int counter = 0;
        // Path inside a Resources folder; for example StartChallengeMode requests
        // LevelController/ChallengeModeAController.
        ResourceRequest RuntimeLoadedPrefabRequest = Resources.LoadAsync("LevelController/" + ResourceName);

        while (!RuntimeLoadedPrefabRequest.isDone)
        {
            // Each wait is 0.04 seconds and the sprite changes every sixth wait, about every 0.24
            // seconds; the index runs 1 to 9, wraps to 0 and continues.
            yield return new WaitForSeconds(0.04f);
            counter++;
            if (counter >= 6)
            {
                counter = 0;
                m_LoadingImage.sprite = m_LoadingSprites[_SpriteIdx];
                if (_SpriteIdx >= 9) _SpriteIdx = 0;
                else _SpriteIdx++;
            }
        }

        // If nothing exists at the path the asset is null, and instantiating it in the setup
        // methods below fails.
        m_LoadedNewLevelPrefab = (GameObject)RuntimeLoadedPrefabRequest.asset;

        // The mode is read again after the load and decides which setup runs for the loaded
        // prefab.
        switch (GlobalGameVariables.m_GameMode)
        {
            case GlobalGameVariables.GameMode.gmStoryMode:
                _StartNewStoryModeGame();
                break;
            case GlobalGameVariables.GameMode.gmChallengeMode:
                _StartNewChallengeModeGame();
                break;
        }

        // The loading canvas is hidden only after the level setup has run.
        m_LoadingCanvas.SetActive(false);
    }

    /* Challenge Mode */
    public void StartChallengeMode()
    {
        // Every challenge run starts back at level 1 before the prefab is loaded.
        GlobalGameVariables._ChallengeModeLevelNumber = 1;
        StartCoroutine(PreparePrefabFromResource("ChallengeModeAController"));
    }

    public void _StartNewChallengeModeGame()
    {
        m_LevelSelectorController.SetActive(false);
        // The GameController stays off while the level is built; GameStart activates it again once
        // the level's intro calls it.
        m_GameController.SetActive(false);

        m_PlayerHand.SetActive(false);

        // Instantiated at the world origin with no rotation, so the level's own transforms, such
        // as its camera start point, are used as authored.
        NewLevelGenerated = Instantiate(m_LoadedNewLevelPrefab, new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));

        ChallengeModeAController ScriptChallengeModeAController = NewLevelGenerated.GetComponent<ChallengeModeAController>();

        /* Transfer some needed values */
        m_GameControllerScript.m_MousePathsGroup = ScriptChallengeModeAController.m_MousePathsGroup;
        m_GameControllerScript.m_ObjectiveHint = ScriptChallengeModeAController.m_ObjectiveHint;
        m_GameControllerScript.m_ObjectivePos = ScriptChallengeModeAController.m_ObjectivePos;
        m_GameControllerScript.m_Weapons = ScriptChallengeModeAController.m_Weapons;
        m_GameControllerScript.m_WeaponsCount = ScriptChallengeModeAController.m_WeaponsCount;
        m_GameControllerScript.m_LooseImageSprite = ScriptChallengeModeAController.m_LooseImage;
        m_GameControllerScript.m_FoodInitialTransform = ScriptChallengeModeAController.m_FoodPosition;

        /* Play Level Handler */
        m_GameControllerScript.ChallengeModeWeaponIsPrepared = false;

        // Called last, after all values are copied, because it goes straight into GameStart and
        // play begins.
        ScriptChallengeModeAController.StartIntroAnimation();
    }

    /* Story Mode */
    public void StartNewStoryModeGame()
    {
        // The resource name is built from env and mission, so env 'A' mission 2 loads
        // "LevelA2Controller" from LevelController/.
        StartCoroutine(PreparePrefabFromResource("Level" + CurrentEnv.ToString() + CurrentMission.ToString() + "Controller"));
    }

    public void _StartNewStoryModeGame()
    {
        m_LevelSelectorController.SetActive(false);
        m_GameController.SetActive(false);

        m_PlayerHand.SetActive(false);

        // Set true before the intro starts; SkipIntroAnimation sets it false.
        GlobalGameVariables.m_IntroAnimGoPlay = true;
        m_IntroAnimationCanvas.SetActive(true);

        // The branch is picked by environment letter, then mission number, and each branch must
        // use the controller type that matches the loaded prefab, since GetComponent returns null
        // for any other type.
        switch (CurrentEnv)
        {
            case 'A':
                switch (CurrentMission)
                {
                    case 1:
                        NewLevelGenerated = Instantiate(m_LoadedNewLevelPrefab, new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));

                        LevelA1Controller ScriptLevelA1Controller = NewLevelGenerated.GetComponent<LevelA1Controller>();

                        /* Transferring Weapons */
                        m_GameControllerScript.m_Weapons = ScriptLevelA1Controller.m_Weapons;
                        m_GameControllerScript.m_WeaponsCount = ScriptLevelA1Controller.m_WeaponsCount;

                        m_GameControllerScript.m_BowoAnimator.runtimeAnimatorController = ScriptLevelA1Controller.m_BowoLevelAnimator;
                        m_GameControllerScript._LevelStringCode = "A1";
                        // The next-level codes chain A1 to A2, A2 to A3 and A3 to B1.
                        m_GameControllerScript._NextLevelStringCode = "A2";
                        m_GameControllerScript.m_InitialLevelPoint = 100000;
                        m_GameControllerScript.m_ObjectiveHint = ScriptLevelA1Controller.m_ObjectiveHint;
                        m_GameControllerScript.m_ObjectivePos = ScriptLevelA1Controller.m_ObjectivePos;
                        m_GameControllerScript.m_EasterEggs = ScriptLevelA1Controller.m_EasterEggs;
                        m_GameControllerScript.m_BowoZoomInWinTransform = ScriptLevelA1Controller.m_BowoZoomInWinTransform;
                        m_GameControllerScript.m_LooseImageSprite = ScriptLevelA1Controller.m_LooseImage;

                        // Slot 0 of the body materials takes the level's material; the array is
                        // assigned back because changing the copy alone does not update the
                        // renderer.
                        m_BowoBodyMaterials[0] = ScriptLevelA1Controller.m_BajuBowoMat;
                        m_BowoBodyMeshRenderer.materials = m_BowoBodyMaterials;

                        // Mission 1 does not turn on the skip button, unlike missions 2 and 3.
                        ScriptLevelA1Controller.StartIntroAnimation();

                        break;
                    case 2:
                        NewLevelGenerated = Instantiate(m_LoadedNewLevelPrefab, new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));

                        LevelA2Controller ScriptLevelA2Controller = NewLevelGenerated.GetComponent<LevelA2Controller>();

                        /* Transferring Weapons */
                        m_GameControllerScript.m_Weapons = ScriptLevelA2Controller.m_Weapons;
                        m_GameControllerScript.m_WeaponsCount = ScriptLevelA2Controller.m_WeaponsCount;

                        m_GameControllerScript.m_BowoAnimator.runtimeAnimatorController = ScriptLevelA2Controller.m_BowoLevelAnimator;
                        m_GameControllerScript._LevelStringCode = "A2";
                        m_GameControllerScript._NextLevelStringCode = "A3";
                        m_GameControllerScript.m_InitialLevelPoint = 100000;
                        m_GameControllerScript.m_ObjectiveHint = ScriptLevelA2Controller.m_ObjectiveHint;
                        m_GameControllerScript.m_ObjectivePos = ScriptLevelA2Controller.m_ObjectivePos;
                        m_GameControllerScript.m_EasterEggs = ScriptLevelA2Controller.m_EasterEggs;
                        m_GameControllerScript.m_BowoZoomInWinTransform = ScriptLevelA2Controller.m_BowoZoomInWinTransform;
                        m_GameControllerScript.m_LooseImageSprite = ScriptLevelA2Controller.m_LooseImage;

                        m_BowoBodyMaterials[0] = ScriptLevelA2Controller.m_BajuBowoMat;
                        m_BowoBodyMeshRenderer.materials = m_BowoBodyMaterials;

                        m_AnimationSkipButton.SetActive(true);
                        ScriptLevelA2Controller.StartIntroAnimation();

                        break;
					case 3:
						NewLevelGenerated = Instantiate(m_LoadedNewLevelPrefab, new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));

						LevelA3Controller ScriptLevelA3Controller = NewLevelGenerated.GetComponent<LevelA3Controller>();

						/* Transferring Weapons */
						m_GameControllerScript.m_Weapons = ScriptLevelA3Controller.m_Weapons;
						m_GameControllerScript.m_WeaponsCount = ScriptLevelA3Controller.m_WeaponsCount;

						m_GameControllerScript.m_BowoAnimator.runtimeAnimatorController = ScriptLevelA3Controller.m_BowoLevelAnimator;
						m_GameControllerScript._LevelStringCode = "A3";
						m_GameControllerScript._NextLevelStringCode = "B1";
						m_GameControllerScript.m_InitialLevelPoint = 100000;
						m_GameControllerScript.m_ObjectiveHint = ScriptLevelA3Controller.m_ObjectiveHint;
						m_GameControllerScript.m_ObjectivePos = ScriptLevelA3Controller.m_ObjectivePos;
						m_GameControllerScript.m_EasterEggs = ScriptLevelA3Controller.m_EasterEggs;
						m_GameControllerScript.m_BowoZoomInWinTransform = ScriptLevelA3Controller.m_BowoZoomInWinTransform;
						m_GameControllerScript.m_LooseImageSprite = ScriptLevelA3Controller.m_LooseImage;

						m_BowoBodyMaterials[0] = ScriptLevelA3Controller.m_BajuBowoMat;
						m_BowoBodyMeshRenderer.materials = m_BowoBodyMaterials;

						m_AnimationSkipButton.SetActive(true);
						ScriptLevelA3Controller.StartIntroAnimation();

						break;
				}

                break;
            case 'B':
                switch (CurrentMission)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }

                break;
            case 'C':
                switch (CurrentMission)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }

                break;
            case 'D':
                switch (CurrentMission)
                {
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }

                break;
            default:
                break;
        }
    }
}
