/*
 * Runs one round of play and its end screens, with each frame's work picked by the global game
 * mode. In story mode, hits on Bowo raise a wake-up meter against a countdown. In challenge mode,
 * a coroutine spawns mice that must all be killed while a food meter lasts. GameStart must run
 * first: it resets round state, caches the weapon list's RectTransform and calls the mode's start
 * method, which builds or reuses the weapon bag. Throw and swap coroutines share
 * _InThrowingProcess, so a swap waits for a running throw and a second throw is refused. GameWin
 * or a loss path ends play, and the end buttons restart or tear down through the main controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Round phase. Only gsPlayNormalTime and gsPlayHurryTime let the per-frame procedures advance
    /// their clocks and let Bowo hits count. gsPlayWin also makes FoundNewItem return early and
    /// keeps BlastAndShakeCamera from raising the wake-up meter.
    /// </summary>
    public enum GameState
    {
        gsUndefied,
        gsIntroAnimation,
        gsPlayNormalTime,
        gsPlayHurryTime,
        gsPlayWin,
        gsPlayLoose,
        gsOutroAnimation
    }

    [Header("Canvas")]
    public GameObject m_GamePlayCanvas;
    public GameObject m_GamePauseCanvas;
    public GameObject m_GameEndCanvas;
    public GameObject m_SetSoundCanvas;
    public GameObject m_GameWinPanel;
    public GameObject m_GameLoosePanel;
    public Image m_LooseImage;
    public Image m_WeaponIcon;
    public Text m_WeaponCount;

    [Header("Scoring")]
    public GameObject m_Star1;
    public GameObject m_Star2;
    public GameObject m_Star3;
    public Text m_TextScore;
    public Text m_TextNewItems;

    [Header("Audio")]
    public AudioMixer MainMixer;
    public AudioClip m_LevelBGM;
    public AudioClip m_NormalBGM;
    public AudioClip m_HurryBGM;
    public AudioClip m_WinAudio;
    public AudioClip m_LooseAudio;
    public AudioClip m_PauseAudio;
    public AudioClip m_AudioBintang;

    [Header("Challenge Mode")]
    public Image m_ChallengeModeFoodImage;
    [SerializeField]
    GameObject m_CMLevelInfoShowCanvas;
    [SerializeField]
    Image m_CMLevelInfoFoodImage;
    [SerializeField]
    Text m_CMLevelInfoText;
    /// <summary>
    /// Softens how fast mouse spawns speed up. The wait after each spawn is 2·C/(C+(t−1)²) seconds,
    /// where t is the number of seconds since spawning began. With C = 80 the wait is 2 s at t = 1
    /// and about 0.89 s at t = 11; a larger C keeps it near 2 s for longer.
    /// </summary>
    [SerializeField]
    float _LevelMouseGeneratorConstant = 80f;
    /// <summary>
    /// Path start objects for spawned mice. Each needs a ChallengeModeMousePathPoint whose
    /// m_NextPoints has at least one entry, because the generator reads element 0.
    /// </summary>
    [HideInInspector]
    public GameObject[] m_MousePathsGroup;
    /// <summary>
    /// Mice spawned per challenge level (level × 10) and mice killed so far; the level is won when
    /// the kill count reaches the total.
    /// </summary>
    int _ChallengeModeNumberOfMouse;
    int _ChallengeModeKilledMouse;
    Coroutine _ChallengeModeMouseGeneratorCR;
    [HideInInspector]
    public Transform m_FoodInitialTransform;
    [SerializeField]
    GameObject[] m_ChallengeFoodsPrefab;
    [HideInInspector]
    public GameObject m_CurrentChallengeModeFood;
    /// <summary>
    /// Set on the first challenge start once the weapon icons are built, so later levels reuse
    /// m_Weapons instead of instantiating again from icons that are already instances.
    /// </summary>
    [HideInInspector]
    public bool ChallengeModeWeaponIsPrepared;

    [SerializeField]
    Text _ChallengeModeKilledMouseInfo;
    [SerializeField]
    Text _ChallengeModeLevelDisplayText;

    [Header("UI")]
    [SerializeField]
    Text m_Timer;
    [SerializeField]
    Text m_Point;
    public Sprite m_NoWeapon;
    public Transform m_WeaponContent;
    /// <summary>
    /// Throw tuning read by ThrowWeaponRoutine. m_HorzPower and m_VertPower scale a swipe's
    /// fraction of the screen into sideways and upward speed, and m_ThrowPower scales forward speed
    /// from how quick the swipe was. The beta tuner edits these three.
    /// </summary>
    public float m_ThrowPower = 9, m_VertPower = 7, m_HorzPower = 7, m_ThrowYInitDivider = 10;
    public float m_ThrowAccuracyTimer = 0.25f;
    /// <summary>
    /// Local Y of the player's hand that ChangeWeaponRoutine applies when a shot-mode weapon is
    /// equipped; m_ThrowModeHandHeight is the throw-mode counterpart.
    /// </summary>
    [SerializeField]
    float m_ShotModeHandHeight = -1.13f;
    [SerializeField]
    float m_ThrowModeHandHeight = -1f;
    public GameObject m_WakeupMeterPackage;
    public RectTransform m_WakeupSlider;
    public Image m_MissionAvatarImage;
    public GameObject[] m_NewPointAnimPrefab;
    /// <summary>
    /// Four smoke prefabs that PlayCloudAnimation cycles through while filling its pool. The index
    /// wraps after 3, so the array needs at least four entries.
    /// </summary>
    public GameObject[] m_SmokeAnimPrefab = new GameObject[4];
    /// <summary>
    /// Pool of up to 50 smoke instances, created on first use and reused in round-robin order.
    /// </summary>
    GameObject[] m_SmokeAnimation = new GameObject[50];
    public Slider m_BGMVolumeSlider;
    public Slider m_SFXVolumeSlider;
    [SerializeField]
    GameObject m_EasterEggPointer;

    [HideInInspector]
    public Sprite m_LooseImageSprite;

    [Header("Weapon")]
    public GameObject m_FlickSensor;
    public GameObject m_ShotButton;
    public GameObject m_ShotPointer;
    public GameObject m_VirtualJoystick;
    Vector3 m_RightVirtualJoystickPos;
    Vector3 m_LeftVirtualJoystickPos;

    [Header("Objectives")]
    public GameObject m_ObjectiveHintPivot;
    public GameObject m_ObjectiveHintBaloon;
    public Text m_ObjectiveHintText;

    [Header("GamePlay")]
    public Transform m_RHandGrabPoint;
    public Transform m_LHandGrabPoint;
    [SerializeField]
    GameObject[] m_BowoHitAnimation;
    [HideInInspector]
    public Transform m_BowoZoomInWinTransform;

    [Header("FoundNewItem")]
    [SerializeField]
    GameObject m_FoundNewItemParent;
    [SerializeField]
    Image m_FoundNewItemTitle;
    [SerializeField]
    Image m_FoundNewItemImage;
    [SerializeField]
    Image m_FoundNewItemName;
    [SerializeField]
    GameObject m_FoundNewItemHitParticle;
    [SerializeField]
    AudioClip m_FoundNewItemShow;
    [SerializeField]
    AudioClip m_FoundNewItemHide;

    [Header("Beta Test")]
    public GameObject m_BetaTuneCanvas;
    public InputField m_ThrowPowerText;
    public InputField m_HorzPowerText;
    public InputField m_VertPowerText;

    [HideInInspector]
    public Sprite _MissionAvatar;
    /// <summary>
    /// Round clock in seconds. Story mode counts it down and loses below zero; challenge mode
    /// counts up from zero. In story mode, GameWin turns the time left into bonus points.
    /// </summary>
    [HideInInspector]
    public float __TimeInSeconds;
    [HideInInspector]
    public GameState m_GameState;
    /// <summary>
    /// Base for the star rating. Challenge mode sets it to level × 100000, and every
    /// ThrowWeaponRoutine call takes 5000 off it. ShowWinningDisplay clamps it at zero before
    /// adding points.
    /// </summary>
    [HideInInspector]
    public int m_InitialLevelPoint;
    /// <summary>
    /// Points earned this round. GameStart resets it; hits, kills, blasts and GameWin's bonus raise
    /// it.
    /// </summary>
    int _CurrentPoint;
    /// <summary>
    /// Holds icon prefabs until PrepareWeaponsBag replaces each entry with its instantiated icon;
    /// m_WeaponsCount holds the starting count for the same index.
    /// </summary>
    [HideInInspector]
    public GameObject[] m_Weapons;
    [HideInInspector]
    public int[] m_WeaponsCount;
    [HideInInspector]
    public string _LevelStringCode;
    [HideInInspector]
    public string _NextLevelStringCode;

    [HideInInspector]
    public string[] m_ObjectiveHint;
    [HideInInspector]
    public Transform m_ObjectivePos;

    /// <summary>
    /// Bag icon of the selected weapon. CurrentWeaponObject is the 3D copy held in the hand, and it
    /// is null once the selected weapon has run out.
    /// </summary>
    GameObject m_CurrentActiveWeapon;
    GameObject CurrentWeaponObject;
    [HideInInspector]
    public WeaponIconScript CurrentWeaponIconScript;
    [HideInInspector]
    public WeaponScript LastThrowingObjectScript;
    bool _WeaponBagIsShowing;
    /// <summary>
    /// Icons added by found easter eggs. They are laid out below the m_Weapons icons and are shown,
    /// hidden and destroyed along with them.
    /// </summary>
    List<GameObject> m_NewFoundWeapons = new List<GameObject>();
    [HideInInspector]
    public Animator m_BowoAnimator;
    [HideInInspector]
    public GameObject[] m_EasterEggs;

    private void Start()
    {
        m_RightVirtualJoystickPos = new Vector3(75f, 7f, 0f);
        m_LeftVirtualJoystickPos = new Vector3(25f, 7f, 0f);
    }

    /// <summary>
    /// Swaps the play canvas for the tuning canvas and fills its fields with the current powers.
    /// </summary>
    void ShowBetaTuner()
    {
        m_GamePlayCanvas.SetActive(false);
        m_BetaTuneCanvas.SetActive(true);
        m_ThrowPowerText.text = m_ThrowPower.ToString();
        m_HorzPowerText.text = m_HorzPower.ToString();
        m_VertPowerText.text = m_VertPower.ToString();
    }

    /// <summary>
    /// Reads the edited powers back. float.Parse uses the current culture and throws
    /// FormatException on text it cannot read, so the fields after that one keep their old values.
    /// </summary>
    void HideBetaTuner()
    {
        m_GamePlayCanvas.SetActive(true);
        m_BetaTuneCanvas.SetActive(false);
        m_ThrowPower = float.Parse(m_ThrowPowerText.text);
        m_HorzPower = float.Parse(m_HorzPowerText.text);
        m_VertPower = float.Parse(m_VertPowerText.text);
    }

    /// <summary>
    /// Sends each frame to the procedure for the current mode; any other mode value does nothing
    /// here.
    /// </summary>
    private void Update()
    {
        switch (GlobalGameVariables.m_GameMode)
        {
            case GlobalGameVariables.GameMode.gmStoryMode:
                StoryModeUpdateProcedure();
                break;
            case GlobalGameVariables.GameMode.gmChallengeMode:
                ChallengeModeUpdateProcedure();
                break;
        }
    }

    #region Challenge Mode
    /// <summary>
    /// Target wake-up level in percent: hits and blasts add to it, and it decays by
    /// m_WakeupMeterDecreaseSpeed per second. _TempWakeupPercent is the displayed value eased
    /// toward it, and that value reaching 100 wins.
    /// </summary>
    private float _CurrentWakeupPercent = 0f;
    private float _TempWakeupPercent = 0f;
    Image m_WakeupSliderImgScript;

    /// <summary>
    /// Starts a challenge level. Both branches set CurrentWeaponIconScript to the first weapon
    /// right away, so the count set below always lands on m_Weapons[0], even though the grab
    /// animation runs later as a coroutine. Level 3, for example, gives 60 shots and an initial
    /// level point of 300000.
    /// </summary>
    public void ChallengeModeGameStart()
    {
        m_WakeupSliderImgScript = m_WakeupSlider.GetComponent<Image>();
        m_WakeupSliderImgScript.fillAmount = 1f;
        if (!ChallengeModeWeaponIsPrepared)
        {
            ChallengeModeWeaponIsPrepared = true;
            PrepareWeaponsBag();
        }
        else {
            m_CurrentActiveWeapon = m_Weapons[0];
            CurrentWeaponIconScript = m_CurrentActiveWeapon.GetComponent<WeaponIconScript>();
            StartCoroutine(ChangeWeaponRoutine(m_CurrentActiveWeapon, m_CurrentActiveWeapon));
        }

        _ChallengeModeLevelDisplayText.text = GlobalGameVariables._ChallengeModeLevelNumber.ToString();
        m_InitialLevelPoint = GlobalGameVariables._ChallengeModeLevelNumber * 100000;
        //weapon supply scales with the level: level number x 20
        CurrentWeaponIconScript.Count = GlobalGameVariables._ChallengeModeLevelNumber * 20;
        CurrentWeaponIconScript.WeaponCount.text = CurrentWeaponIconScript.Count.ToString("n0");
        m_WeaponCount.text = CurrentWeaponIconScript.Count.ToString("n0");
        __TimeInSeconds = 0f;

        ChallengeModeLevelPrepare();
    }

    /// <summary>
    /// Sets the meter image fill straight from the given fraction; ChallengeModeGameStart fills it
    /// to 1 first.
    /// </summary>
    public void ChallengeModeFoodValue(float _Value)
    {
        m_WakeupSliderImgScript.fillAmount = _Value;
    }

    /// <summary>
    /// StartCoroutine runs the generator up to its first yield, so the food and level banner exist
    /// before the state changes. Play and the challenge clock start while the 2-second banner is
    /// still showing.
    /// </summary>
    void ChallengeModeLevelPrepare()
    {
        //Prepare number of mouse that challenge mode will throw to the player
        _ChallengeModeMouseGeneratorCR = StartCoroutine(ChallengeModeMouseGenerator());

        m_GameState = GameState.gsPlayNormalTime;
    }

    /// <summary>
    /// Spawns the level's food and mice in one coroutine: it resets the kill count, shows the level
    /// banner, then spawns level × 10 mice on random paths with shrinking gaps.
    /// </summary>
    IEnumerator ChallengeModeMouseGenerator() {
        _ChallengeModeKilledMouse = 0;
        _ChallengeModeNumberOfMouse = GlobalGameVariables._ChallengeModeLevelNumber * 10;
        _ChallengeModeKilledMouseInfo.text = _ChallengeModeKilledMouse.ToString() + "/" + _ChallengeModeNumberOfMouse.ToString();
        // Removes the previous level's food so only one exists; the new one is parented under the
        // generated level.
        if(m_CurrentChallengeModeFood != null)
            Destroy(m_CurrentChallengeModeFood);
        m_CurrentChallengeModeFood = Instantiate(m_ChallengeFoodsPrefab[Random.Range(0, m_ChallengeFoodsPrefab.Length)], 
                                                    m_FoodInitialTransform.transform.position,
                                                    m_FoodInitialTransform.transform.rotation,
                                                    GlobalGameVariables.m_MainGameController.NewLevelGenerated.transform);
        m_CMLevelInfoFoodImage.sprite = m_CurrentChallengeModeFood.GetComponent<ChallengeModeFood>().m_FoodImage;
        m_CMLevelInfoText.text = "Level\n" + GlobalGameVariables._ChallengeModeLevelNumber.ToString();
        m_CMLevelInfoShowCanvas.SetActive(true);
        m_ChallengeModeFoodImage.sprite = m_CurrentChallengeModeFood.GetComponent<ChallengeModeFood>().m_FoodImage;
        // The banner stays up for 2 s of scaled time before spawning starts.
        yield return new WaitForSeconds(2f);
        m_CMLevelInfoShowCanvas.SetActive(false);

        int GeneratedMouse = 0;
        // Exactly one mouse is large. Its position is the integer quarter of the total plus a
        // random −2..2 times the level, clamped to 1..total. At level 2, 20 mice give 5 + (−4..4),
        // so the large one is among mice 1–9. At level 1, 10/4 is 2, giving 0..4, which clamps to
        // 1..4.
        int BigMouseGenerateAt = Mathf.Clamp(Mathf.RoundToInt(_ChallengeModeNumberOfMouse / 4) + Random.Range(-2, 3) * GlobalGameVariables._ChallengeModeLevelNumber, 1, _ChallengeModeNumberOfMouse);

        float _StartTime = Time.time;
        while (GeneratedMouse < _ChallengeModeNumberOfMouse) {
            GeneratedMouse++;
            GameObject StartPos = m_MousePathsGroup[Random.Range(0, m_MousePathsGroup.Length)];
            GameObject newMouse;
            if (GeneratedMouse == BigMouseGenerateAt) {
                newMouse = Instantiate(GlobalGameVariables.m_MainGameController.m_LargeMousePrefab, StartPos.transform.position, StartPos.transform.rotation, GlobalGameVariables.m_MainGameController.NewLevelGenerated.transform);
            }
            else {
                newMouse = Instantiate(GlobalGameVariables.m_MainGameController.m_LittleMousePrefab, StartPos.transform.position, StartPos.transform.rotation, GlobalGameVariables.m_MainGameController.NewLevelGenerated.transform);
            }
            // Each mouse starts from its spawn point and heads to that point's first successor.
            newMouse.GetComponent<TikusKecil>()._PrevPoint = StartPos.transform.position;
            newMouse.GetComponent<TikusKecil>().m_NextPathPoint = StartPos.GetComponent<ChallengeModeMousePathPoint>().m_NextPoints[0];
            float Timer = Time.time - _StartTime;
            // The spawn gap shrinks as the level goes on: with the default constant it is
            // 160/1680, about 0.1 s, at t = 41 s.
            yield return new WaitForSeconds(2f * _LevelMouseGeneratorConstant / (_LevelMouseGeneratorConstant + (Timer - 1f) * (Timer - 1f)));
        }
    }

    /// <summary>
    /// The challenge clock counts up, and the objective hint shows at each whole and half minute.
    /// </summary>
    void ChallengeModeUpdateProcedure() {
        if (m_GameState == GameState.gsPlayNormalTime || m_GameState == GameState.gsPlayHurryTime)
        {
            __TimeInSeconds += Time.deltaTime; //count up timestamp in seconds
            int minutes = Mathf.FloorToInt(__TimeInSeconds / 60f);
            int seconds = Mathf.FloorToInt(__TimeInSeconds - minutes * 60);

            m_Timer.text = string.Format("{0:0}:{1:00}", minutes, seconds);

            if (!_ObjectiveBalloonIsActive)
            {
                // seconds stays at 0 or 30 for a whole second, so the flag stops the hint from
                // restarting every frame; HideObjectiveHintBalloon clears it after 5 s. The text
                // argument is "30 seconds" in the first minute, "2 minutes" at 2:00 and "1.5
                // minutes" at 1:30.
                if (seconds == 0 || seconds == 30)
                {
                    _ObjectiveBalloonIsActive = true;
                    m_ObjectiveHintText.text = string.Format(m_ObjectiveHint[0], minutes <= 0 ? "30 seconds" : seconds == 0 ? minutes.ToString() + " minutes" : minutes.ToString() + ".5 minutes");
                    m_ObjectiveHintPivot.SetActive(true);
                    Invoke("HideObjectiveHintBalloon", 5f);
                }
            }
        }
    }

    /// <summary>
    /// Loss when the food runs out: ends the round state, clears the music clip, plays the loss
    /// sound and shows the loss panel. No score is saved on this path.
    /// </summary>
    public void ChallengeModeOutOfFood() {
        m_GameState = GameState.gsPlayLoose;
        m_Timer.text = "0:00";
        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = null;
        GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_LooseAudio);

        m_GamePlayCanvas.SetActive(false);
        m_GameEndCanvas.SetActive(true);
        m_GameWinPanel.SetActive(false);
        m_LooseImage.sprite = m_LooseImageSprite;
        m_GameLoosePanel.SetActive(true);
    }

    /// <summary>
    /// Adds a kill's points and updates the kill counter; the kill that reaches the level total
    /// calls GameWin.
    /// </summary>
    public void ChallengeModeMouseKill(int NewPoint) {
        _CurrentPoint += NewPoint;
        m_Point.text = _CurrentPoint.ToString("n0");
        _ChallengeModeKilledMouse += 1;
        _ChallengeModeKilledMouseInfo.text = _ChallengeModeKilledMouse.ToString() + "/" + _ChallengeModeNumberOfMouse.ToString();
        if (_ChallengeModeKilledMouse >= _ChallengeModeNumberOfMouse) {
            GameWin();
        }
    }

    /// <summary>
    /// Shot-mode fire aimed at the on-screen pointer. The zero start time and 0.1 end time make the
    /// bullet's timing argument 3 − 0.1 = 2.9.
    /// </summary>
    public void WeaponShotButton() {
        ThrowWeapon(Vector3.zero, m_ShotPointer.transform.position, 0f, 0.1f);
    }
    #endregion
    #region StoryMode
    /// <summary>
    /// Wake-up percent lost per second; at 5, an untouched full meter drains in 20 s.
    /// </summary>
    public float m_WakeupMeterDecreaseSpeed = 5.0f;

    /// <summary>
    /// Story round per frame: eases the displayed meter, decays the target, then either wins, loses
    /// on timeout, or runs hints, easter-egg pointers and the hurry switch. The ease factor is
    /// deltaTime × 5, about 0.083 at 60 fps, so the bar closes roughly 8% of the gap each frame.
    /// The target itself is not capped, so it can pass 100 and pull the bar up to the win line.
    /// </summary>
    void StoryModeUpdateProcedure() {
        if (m_GameState == GameState.gsPlayNormalTime || m_GameState == GameState.gsPlayHurryTime) {
            _TempWakeupPercent = Mathf.Min(100f, Mathf.Lerp(_TempWakeupPercent, _CurrentWakeupPercent, Time.deltaTime * 5f));
            _CurrentWakeupPercent = Mathf.Max(_CurrentWakeupPercent - Time.deltaTime * m_WakeupMeterDecreaseSpeed, 0);
            m_WakeupSliderImgScript.fillAmount = _TempWakeupPercent / 100f;

            if (_TempWakeupPercent >= 100f) {
                //if Bowo wakes up, the player wins
                GameWin();
            }
            else {
                // Clock example: 75.4 s gives minutes 1 and seconds 15, shown as 1:15.
                __TimeInSeconds -= Time.deltaTime; //count down timestamp in seconds
                int minutes = Mathf.FloorToInt(__TimeInSeconds / 60f);
                int seconds = Mathf.FloorToInt(__TimeInSeconds - minutes * 60);

                // Timeout loss. The round's points are still saved as the level best when they
                // beat the stored one, and the level icon is refreshed to show them.
                if (__TimeInSeconds < 0f)
                {
                    m_GameState = GameState.gsPlayLoose;
                    m_Timer.text = "0:00";
                    GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = null;
                    GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_LooseAudio);

                    m_GamePlayCanvas.SetActive(false);
                    m_GameEndCanvas.SetActive(true);
                    m_GameWinPanel.SetActive(false);
                    m_LooseImage.sprite = m_LooseImageSprite;
                    m_GameLoosePanel.SetActive(true);
                    if (_CurrentPoint > PlayerPrefs.GetInt("LevelPoint" + _LevelStringCode, 0))
                    {
                        PlayerPrefs.SetInt("LevelPoint" + _LevelStringCode, _CurrentPoint);
                        GlobalGameVariables.m_MainGameController.m_LevelSelectorControllerScript.RefreshLevelIcon(_LevelStringCode);
                    }

                } //MISSION FAILED with looseimage
                else {
                    if (!_ObjectiveBalloonIsActive)
                    {
                        // Same hint timing as the challenge clock, here applied to the countdown.
                        if (seconds == 0 || seconds == 30)
                        {
                            _ObjectiveBalloonIsActive = true;
                            m_ObjectiveHintText.text = string.Format(m_ObjectiveHint[0], minutes <= 0 ? "30 seconds" : seconds == 0 ? minutes.ToString() + " minutes" : minutes.ToString() + ".5 minutes");
                            m_ObjectiveHintPivot.SetActive(true);
                            Invoke("HideObjectiveHintBalloon", 5f);
                        }
                    }

                    // At :10, :20, :40 and :50 the code points to one easter egg that is not yet
                    // activated. The flag is set before the search. When every egg is activated no
                    // hide is scheduled, so the flag stays set and no more pointers show this
                    // round.
                    if (!__EasterEggIsShowing)
                    {
                        if (seconds == 10 || seconds == 20 || seconds == 40 || seconds == 50)
                        {
                            bool _VacantEasterEgg = true;
                            int _EasterEggStartHint = __EasterEggHintIdx;
                            //find first easter egg that not yet activated
                            __EasterEggIsShowing = true;

                            // Circular scan from the saved start. With three eggs, start 1 and egg
                            // 1 activated, it moves on to egg 2. Coming back round to the start
                            // means every egg is activated.
                            while (m_EasterEggs[_EasterEggStartHint].GetComponent<EasterEgg>().isActivated)
                            {
                                if (_EasterEggStartHint == m_EasterEggs.Length - 1)
                                {
                                    _EasterEggStartHint = 0;
                                }
                                else {
                                    _EasterEggStartHint++;
                                }

                                if (_EasterEggStartHint == __EasterEggHintIdx)
                                {
                                    _VacantEasterEgg = false;
                                    break;
                                }
                            }

                            //if there is uncompleted easteregg, set pointer for it. otherwise do nothing
                            if (_VacantEasterEgg)
                            {
                                // The pointer is a screen-space object placed over the egg's
                                // projected position, and the egg's mouse path starts playing.
                                m_EasterEggPointer.transform.position = Camera.main.WorldToScreenPoint(m_EasterEggs[_EasterEggStartHint].transform.position);
                                m_EasterEggPointer.SetActive(true);
                                m_EasterEggs[_EasterEggStartHint].GetComponent<EasterEgg>().m_MousePathScript.PlayMousePath();

                                // The next search begins after the egg just shown, wrapping to 0,
                                // so eggs are pointed at in turn.
                                if (_EasterEggStartHint == m_EasterEggs.Length - 1)
                                {
                                    __EasterEggHintIdx = 0;
                                }
                                else {
                                    __EasterEggHintIdx = _EasterEggStartHint + 1;
                                }

                                // if easter egg pointer has shown, then the pointer will be hided after 5 sec
                                Invoke("HideEasterEggPointer", 5f);
                            }
                        }
                    }

                    m_Timer.text = string.Format("{0:0}:{1:00}", minutes, seconds);
                    // Hurry time starts once, at 30 s left: the hurry music replaces the normal
                    // track and Bowo's animator gets the Hurry trigger.
                    if (m_GameState != GameState.gsPlayHurryTime && __TimeInSeconds <= 30f)
                    {
                        m_GameState = GameState.gsPlayHurryTime;
                        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = m_HurryBGM;
                        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();

                        m_BowoAnimator.SetTrigger("Hurry");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke, as are HideObjectiveHintBalloon, ResumeBowoSound and the
    /// ShowStar methods, so renaming any of them breaks those string calls.
    /// </summary>
    public void HideEasterEggPointer() {
        m_EasterEggPointer.SetActive(false);
        __EasterEggIsShowing = false;
    }

    public void HideObjectiveHintBalloon() {
        m_ObjectiveHintPivot.SetActive(false);
        _ObjectiveBalloonIsActive = false;
    }

    /// <summary>
    /// Takes 60 s off the clock. With less than that left, the next story frame ends the round as a
    /// loss.
    /// </summary>
    public void ButtonTimeSpeedUp() {
        __TimeInSeconds -= 60f;
    }

    #endregion

    /// <summary>
    /// Instantiates every weapon icon into the scroll content, 55 units apart starting at y = −5,
    /// and replaces each prefab entry with its instance. With three weapons the last coordinate is
    /// −170, which becomes the content height. It needs m_WeaponContentRT, which GameStart caches
    /// first, and a second call would instantiate from the stored instances. It ends by opening the
    /// bag and grabbing the first weapon.
    /// </summary>
    public void PrepareWeaponsBag() {
        //Prepare our weapons array
        int _CoordY = -5;
        for (int i = 0; i < m_Weapons.Length; i++)
        {
            GameObject _Weapon = Instantiate(m_Weapons[i], m_WeaponContent);
            _Weapon.SetActive(true);
            _Weapon.GetComponent<WeaponIconScript>().Initialization(_CoordY, m_WeaponsCount[i]);
            m_Weapons[i] = _Weapon;
            _CoordY -= 55;
        }
        m_WeaponContentRT.anchoredPosition = Vector3.zero;
        m_WeaponContentRT.sizeDelta = new Vector2(m_WeaponContentRT.sizeDelta.x, Mathf.Abs(_CoordY));
        _WeaponBagIsShowing = true;
        StartCoroutine("ShowWeaponBag");

        m_CurrentActiveWeapon = m_Weapons[0];
        CurrentWeaponIconScript = m_CurrentActiveWeapon.GetComponent<WeaponIconScript>();
        StartCoroutine(ChangeWeaponRoutine(m_CurrentActiveWeapon, m_CurrentActiveWeapon));
    }

    /// <summary>
    /// Resets the wake-up meter, starts Bowo's sound and animation, and builds the weapon bag. The
    /// meter image is cached here because StoryModeUpdateProcedure writes to it every frame.
    /// </summary>
    public void StoryModeGameStart()
    {
        m_WakeupSliderImgScript = m_WakeupSlider.GetComponent<Image>();
        GlobalGameVariables.m_MainGameController.m_BowoAudioSource.Play();

        _TempWakeupPercent = 0f;
        _CurrentWakeupPercent = 0f;

        PlayBowoAnimation();
        PrepareWeaponsBag();
    }

    /// <summary>
    /// Easter eggs found this round; they count toward the win bonus and the stars.
    /// </summary>
    int __FoundNewItem;
    /// <summary>
    /// Index where the next easter-egg search starts; __EasterEggIsShowing blocks a new pointer
    /// while one is up.
    /// </summary>
    int __EasterEggHintIdx;
    bool __EasterEggIsShowing;

    /// <summary>
    /// Resets per-round state, then starts the chosen mode. _InThrowingProcess is cleared here
    /// because a throw coroutine stopped by GameWin or ButtonGameEnd never reaches its own reset.
    /// The shot pointer is centred so the shot-mode hand yaw starts at zero.
    /// </summary>
    public void GameStart() {
        __FoundNewItem = 0;
        __EasterEggHintIdx = 0;
        __EasterEggIsShowing = false;
        _ObjectiveBalloonIsActive = false;
        _CurrentPoint = 0;
        m_Point.text = "0";
        m_ShotPointer.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
        m_NewFoundWeapons.Clear();
        _InThrowingProcess = false;
        m_GamePlayCanvas.SetActive(true);
        // Cached once; PrepareWeaponsBag and FoundNewItem size the content through it.
        if (m_WeaponContentRT == null)
        {
            m_WeaponContentRT = m_WeaponContent.GetComponent<RectTransform>();
        }

        switch (GlobalGameVariables.m_GameMode)
        {
            case GlobalGameVariables.GameMode.gmStoryMode:
                
                //for new story mode initialization
                m_ChallengeModeFoodImage.gameObject.SetActive(false);
                _ChallengeModeLevelDisplayText.gameObject.SetActive(false);
                _ChallengeModeKilledMouseInfo.gameObject.SetActive(false);
                m_WakeupMeterPackage.SetActive(true);
                StoryModeGameStart();

                Analytics.CustomEvent("StoryModeStart", new Dictionary<string, object>
                {
                    { "Level", _LevelStringCode }
                });
                break;
            case GlobalGameVariables.GameMode.gmChallengeMode:
                m_ChallengeModeFoodImage.gameObject.SetActive(true);
                _ChallengeModeLevelDisplayText.gameObject.SetActive(true);
                _ChallengeModeKilledMouseInfo.gameObject.SetActive(true);
                m_WakeupMeterPackage.SetActive(false);
                ChallengeModeGameStart();

                Analytics.CustomEvent("ChallModeStart", new Dictionary<string, object>
                {
                    { "Level", GlobalGameVariables._ChallengeModeLevelNumber}
                });
                break;
        }
    }
    RectTransform m_WeaponContentRT;

    /// <summary>
    /// Win sequence. Story mode saves an improved score, unlocks the next level and zooms the
    /// camera onto Bowo; challenge mode just waits 1 s. Stars are then scheduled from the combined
    /// score.
    /// </summary>
    IEnumerator ShowWinningDisplay() {
        //if story mode game then do..
        switch (GlobalGameVariables.m_GameMode)
        {
            case GlobalGameVariables.GameMode.gmStoryMode:
                //calculate total score
                //save total score
                int lastPoint = PlayerPrefs.GetInt("LevelPoint" + _LevelStringCode, 0);

                // Only an improvement counts: a best of 40000 beaten by 55000 adds 15000 to the
                // global total, so replays are not counted twice. The next level is unlocked only
                // on an improvement as well.
                if (_CurrentPoint > lastPoint)
                {
                    GlobalGameVariables._GlobalTotalPoint += _CurrentPoint - lastPoint;
                    PlayerPrefs.SetInt("LevelPoint" + _LevelStringCode, _CurrentPoint);
                    PlayerPrefs.SetInt("LevelAct" + _NextLevelStringCode, 1);
                    // Reaching level B1 also enables challenge mode and updates the lock text.
                    if (_NextLevelStringCode == "B1")
                    {
                        GlobalGameVariables.bChallengeModeEnabled = true;
                        GlobalGameVariables.m_MainGameController.m_ChallengeLock.SetActive(false);
                        GlobalGameVariables.m_MainGameController.m_EnvBInfo.text = "Win 50 level in \"Challenge Mode\" to unlock";
                    }
                    GlobalGameVariables.m_MainGameController.m_LevelSelectorControllerScript.RefreshLevelIcon(_LevelStringCode);
                    GlobalGameVariables.m_MainGameController.m_LevelSelectorControllerScript.RefreshLevelIcon(_NextLevelStringCode);
                    GlobalGameVariables.SubmitScore(GlobalGameVariables._GlobalTotalPoint);
                }

                //then zoom the camera in on Bowo
                Vector3 _StartPos = GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position;
                Quaternion _StartRot = GlobalGameVariables.m_MainGameController.m_MainCamera.transform.rotation;
                float _StartTime = Time.time;
                // Elapsed seconds are used directly as the Lerp fraction, so the move takes 1 s.
                // Time.time is scaled, so a pause freezes it.
                while (Time.time - _StartTime <= 1f) {
                    GlobalGameVariables.m_MainGameController.m_MainCamera.transform.SetPositionAndRotation(Vector3.Lerp(_StartPos, m_BowoZoomInWinTransform.position, Time.time - _StartTime), Quaternion.Lerp(_StartRot, m_BowoZoomInWinTransform.rotation, Time.time - _StartTime));
                    yield return new WaitForEndOfFrame();
                }
                yield return new WaitForSeconds(2f);
                break;
            case GlobalGameVariables.GameMode.gmChallengeMode:
                yield return new WaitForSeconds(1f);
                break;
        }

        m_TextNewItems.text = __FoundNewItem.ToString() + " new item";
        m_Star1.SetActive(false);
        m_Star2.SetActive(false);
        m_Star3.SetActive(false);

        // Example: an initial point of 0, 60000 points and one item give 70000, which earns two
        // stars. Each star is invoked with its own delay so the stars appear one after another,
        // each with its sound.
        float _StarCalculation = Mathf.Max(0, m_InitialLevelPoint) + _CurrentPoint + __FoundNewItem * 10000;
        if (_StarCalculation <= 25000)
        { }
        else if (_StarCalculation <= 50000)
        {
            Invoke("ShowStar1", 0.3f);
        }
        else if (_StarCalculation <= 75000)
        {
            Invoke("ShowStar1", 0.3f);
            Invoke("ShowStar2", 0.6f);
        }
        else {
            Invoke("ShowStar1", 0.4f);
            Invoke("ShowStar2", 0.6f);
            Invoke("ShowStar3", 0.9f);
        }

        m_GameEndCanvas.SetActive(true);
        m_GameWinPanel.SetActive(true);
        m_GameLoosePanel.SetActive(false);
    }

    public void ShowStar1()
    {
        GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_AudioBintang);
        m_Star1.SetActive(true);
    }

    public void ShowStar2() {
        GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_AudioBintang);
        m_Star2.SetActive(true);
    }
    public void ShowStar3() {
        GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_AudioBintang);
        m_Star3.SetActive(true);
    }

    /// <summary>
    /// Ends a round as a win. Setting the state also stops hit scoring and the update procedures.
    /// It then stops the music, adds the mode's bonus, shows the score, hides the hand and stops
    /// any running throw before the win display.
    /// </summary>
    public void GameWin()
    {
        m_GameState = GameState.gsPlayWin;
        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Stop();
        GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_WinAudio);

        //from gameplaycanvas -> gameendcanvas
        m_GamePlayCanvas.SetActive(false);

        switch (GlobalGameVariables.m_GameMode)
        {
            case GlobalGameVariables.GameMode.gmStoryMode:
                // Story bonus: 10000 per minute left, rounded up, plus 5000 per item. With 45 s
                // left and two items this is 7500 + 10000 = 17500.
                _CurrentPoint += Mathf.CeilToInt(__TimeInSeconds * 10000f / 60f) + __FoundNewItem * 5000;
                GlobalGameVariables.m_MainGameController.m_BowoAudioSource.Stop();
                m_BowoAnimator.SetBool("WakeUp", true);

                Analytics.CustomEvent("StoryModeWin", new Dictionary<string, object>
                {
                    { "Level", _LevelStringCode },
                    { "Time", __TimeInSeconds },
                    { "Egg", __FoundNewItem }
                });
                break;

            case GlobalGameVariables.GameMode.gmChallengeMode:
                // The challenge bonus is 20 per unit of food left after rounding: 63.4 becomes 63
                // and adds 1260.
                int _FoodValue = Mathf.RoundToInt(m_CurrentChallengeModeFood.GetComponent<ChallengeModeFood>()._CurrentFoodValue);

                Analytics.CustomEvent("ChallModeWin", new Dictionary<string, object>
                {
                    { "Level", GlobalGameVariables._ChallengeModeLevelNumber },
                    { "Bullet", CurrentWeaponIconScript.Count },
                    { "FoodVal", _FoodValue },
                    { "Time", __TimeInSeconds}
                });
                _CurrentPoint += _FoodValue * 20;
                //challenge mode food meter calculation
                break;
        }
        m_TextScore.text = _CurrentPoint.ToString("n0");
        StartCoroutine(HideHandAndWeapon());
        // A throw stopped here leaves _InThrowingProcess set until the next GameStart, which
        // blocks further throws and makes swaps wait.
        if (m_ThrowWeaponCR != null)
            StopCoroutine(m_ThrowWeaponCR);
        StartCoroutine(ShowWinningDisplay());
    }

    void ResumeBowoSound() {
        GlobalGameVariables.m_MainGameController.m_BowoAudioSource.UnPause();
    }

    /// <summary>
    /// Chooses Bowo's reaction from speed × mass. A hard reaction needs power over 5 and a medium
    /// or high hit (part 2 or 3); over 2 is medium, and anything else is low. Speed 4 and mass 1.5
    /// give 6, so a low-zone hit plays medium. Bowo's sound is paused for the clip and resumed 1 s
    /// later.
    /// </summary>
    void PlayHitAnimation(float CollidingSpeed, float ColliderMass, int _HitPart) {
        //Play collision effect according to _HitPart and the collision power
        float _Power = CollidingSpeed * ColliderMass;
        GlobalGameVariables.m_MainGameController.m_BowoAudioSource.Pause();
        if (_Power > 5f && (_HitPart == 2 || _HitPart == 3))
        {
            GlobalGameVariables.m_MainGameController.m_BowoAudioSource.PlayOneShot(GlobalGameVariables.m_MainGameController.m_AudioBowoHitHard);
            m_BowoAnimator.SetTrigger("HitHard");
        }
        else if (_Power > 2f)
        {
            GlobalGameVariables.m_MainGameController.m_BowoAudioSource.PlayOneShot(GlobalGameVariables.m_MainGameController.m_AudioBowoHitMedium);
            m_BowoAnimator.SetTrigger("HitMedium");
        }
        else {
            GlobalGameVariables.m_MainGameController.m_BowoAudioSource.PlayOneShot(GlobalGameVariables.m_MainGameController.m_AudioBowoHitLow);
            m_BowoAnimator.SetTrigger("HitLow");
        }
        Invoke("ResumeBowoSound", 1f);
    }

    IEnumerator DeactivateNewPointText(int _idx) {
        yield return new WaitForSeconds(1f);
        m_NewPointAnimPrefab[_idx].SetActive(false);
    }

    int _NewPointIdxPos = 0;
    int _BowoHitAnimIdxPos = 0;
    /// <summary>
    /// Shows a floating "+points" label taken from a round-robin pool; each label is hidden 1 s
    /// after it shows.
    /// </summary>
    public void ShowNewPoint(int _NewPoint)
    {
        m_NewPointAnimPrefab[_NewPointIdxPos].GetComponent<Text>().text = "+" + _NewPoint.ToString("n0");
        m_NewPointAnimPrefab[_NewPointIdxPos].SetActive(true);
        StartCoroutine(DeactivateNewPointText(_NewPointIdxPos));
        _NewPointIdxPos++;
        if (_NewPointIdxPos >= m_NewPointAnimPrefab.Length)
        {
            _NewPointIdxPos = 0;
        }
    }

    /// <summary>
    /// Zero or negative points show nothing. The hit particle's cap is points / 10 in integer
    /// division, so 37 points allow 3 particles. Hit effects are reused in turn from their own
    /// pool.
    /// </summary>
    public void GrabNewPoint(int _NewPoint, Vector3 HitPoint)
    {
        if (_NewPoint <= 0)
            return;
        ShowNewPoint(_NewPoint);

        m_BowoHitAnimation[_BowoHitAnimIdxPos].transform.position = HitPoint;
        var _main = m_BowoHitAnimation[_BowoHitAnimIdxPos].GetComponent<ParticleSystem>().main;
        _main.maxParticles = _NewPoint / 10;
        m_BowoHitAnimation[_BowoHitAnimIdxPos].SetActive(true);
        _BowoHitAnimIdxPos++;
        if (_BowoHitAnimIdxPos >= m_BowoHitAnimation.Length)
        {
            _BowoHitAnimIdxPos = 0;
        }
    }

    /// <summary>
    /// Moves the camera by up to _CameraShakingTime / 80 on each axis, then puts it back after 10
    /// ms of real time, once per remaining tick. A shake time of 20 starts with offsets of 0.25 and
    /// takes at least 0.4 s. Real-time waits keep it running while time is paused, and the position
    /// is read again each step so other camera moves are kept.
    /// </summary>
    IEnumerator ShakingCamera() {
        while (_CameraShakingTime > 0)
        {
            Vector3 OriginalCamPos = GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position;
            GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = new Vector3(OriginalCamPos.x + (_CameraShakingTime / 80f * Random.Range(-1, 2)), OriginalCamPos.y + (_CameraShakingTime / 80f * Random.Range(-1, 2)), OriginalCamPos.z + (_CameraShakingTime / 80f * Random.Range(-1, 2)));
            yield return new WaitForSecondsRealtime(0.01f);
            GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = OriginalCamPos;
            yield return new WaitForSecondsRealtime(0.01f);
            _CameraShakingTime -= 1;
        }
        _CameraShaking = false;
    }

    bool _CameraShaking;
    int _CameraShakingTime;
    /// <summary>
    /// Adds a blast to the wake-up target unless the round is won, then awards points equal to the
    /// whole current target rounded up, not just the blast. A longer shake replaces the remaining
    /// one, and a running shake coroutine is reused rather than started twice.
    /// </summary>
    public void BlastAndShakeCamera(int _ShakeTime, int _BlastPoint)
    {
        if (m_GameState != GameState.gsPlayWin) {
            m_BowoAnimator.SetTrigger("HitHard");
            _CurrentWakeupPercent += _BlastPoint;
        }

        int _NewPoint = Mathf.CeilToInt(_CurrentWakeupPercent);
        ShowNewPoint(_NewPoint);
        _CurrentPoint += _NewPoint;
        m_Point.text = _CurrentPoint.ToString("n0");
        if (_ShakeTime > _CameraShakingTime) {
            _CameraShakingTime = _ShakeTime;
        }
        if (!_CameraShaking)
        {
            _CameraShaking = true;
            StartCoroutine(ShakingCamera());
        }
    }

    int _SmokeAnimationIdxPos = 0;
    int _SmokeAnimPrefabIdx = 0;
    /// <summary>
    /// Places one smoke effect from the 50-slot pool at _Pos, with _Power as the alpha of its start
    /// colour. New slots take the next of the four prefabs in turn.
    /// </summary>
    public void PlayCloudAnimation(Vector3 _Pos, float _Power)
    {
        if (m_SmokeAnimation[_SmokeAnimationIdxPos] == null) {
            m_SmokeAnimation[_SmokeAnimationIdxPos] = Instantiate(m_SmokeAnimPrefab[_SmokeAnimPrefabIdx]);
            if (_SmokeAnimPrefabIdx < 3)
                _SmokeAnimPrefabIdx += 1;
            else
                _SmokeAnimPrefabIdx = 0;
        }

        m_SmokeAnimation[_SmokeAnimationIdxPos].transform.position = _Pos;

        var _main = m_SmokeAnimation[_SmokeAnimationIdxPos].GetComponent<ParticleSystem>().main;
        _main.startColor = new Color(1f, 1f, 1f, _Power);
        m_SmokeAnimation[_SmokeAnimationIdxPos].SetActive(true);
        // After slot 49, the next call reuses slot 0 and moves it to the new position.
        if (_SmokeAnimationIdxPos >= 49)
        {
            _SmokeAnimationIdxPos = 0;
        }
        else {
            _SmokeAnimationIdxPos += 1;
        }
    }

    /// <summary>
    /// Low-zone hit: raises the wake-up target by 2 × speed × mass, so speed 3 and mass 1 add 6.
    /// Like the other hit handlers, it awards points equal to the whole target rounded up and
    /// places the effect at the first contact point.
    /// </summary>
    public void BowoHitLow(float CollidingSpeed, float ColliderMass, Collision collision)
    {
        if (m_GameState == GameState.gsPlayNormalTime || m_GameState == GameState.gsPlayHurryTime)
        {
            _CurrentWakeupPercent += CollidingSpeed * 2 * ColliderMass;
            PlayHitAnimation(CollidingSpeed, ColliderMass, 1);

            int _NewPoint = Mathf.CeilToInt(_CurrentWakeupPercent);
            GrabNewPoint(_NewPoint, collision.contacts[0].point);
            _CurrentPoint += _NewPoint;
            m_Point.text = _CurrentPoint.ToString("n0");
        }
    }

    /// <summary>
    /// Medium-zone hit uses factor 3, so speed 3 and mass 1 add 9; it can play the hard reaction.
    /// </summary>
    public void BowoHitMedium(float CollidingSpeed, float ColliderMass, Collision collision)
    {
        if (m_GameState == GameState.gsPlayNormalTime || m_GameState == GameState.gsPlayHurryTime)
        {
            _CurrentWakeupPercent += CollidingSpeed * 3 * ColliderMass;
            PlayHitAnimation(CollidingSpeed, ColliderMass, 2);

            int _NewPoint = Mathf.CeilToInt(_CurrentWakeupPercent);
            GrabNewPoint(_NewPoint, collision.contacts[0].point);
            _CurrentPoint += _NewPoint;
            m_Point.text = _CurrentPoint.ToString("n0");
        }
    }

    /// <summary>
    /// High-zone hit uses factor 4, so speed 3 and mass 1 add 12; like medium, it can play the hard
    /// reaction.
    /// </summary>
    public void BowoHitHigh(float CollidingSpeed, float ColliderMass, Collision collision)
    {
        if (m_GameState == GameState.gsPlayNormalTime || m_GameState == GameState.gsPlayHurryTime)
        {
            _CurrentWakeupPercent += CollidingSpeed * 4 * ColliderMass;
            PlayHitAnimation(CollidingSpeed, ColliderMass, 3);

            int _NewPoint = Mathf.CeilToInt(_CurrentWakeupPercent);
            GrabNewPoint(_NewPoint, collision.contacts[0].point);
            _CurrentPoint += _NewPoint;
            m_Point.text = _CurrentPoint.ToString("n0");
        }
    }

    public void BowoHitBleed(float CollidingSpeed, float ColliderMass)
    {
    }

    public void PlayBowoAnimation()
    {
        m_BowoAnimator.Play(0);
    }

    /// <summary>
    /// Closes the bag one icon at a time, 0.05 s apart in scaled time. It is started and stopped by
    /// name.
    /// </summary>
    IEnumerator HideWeaponBag()
    {
        //Play close weapon bag animation
        foreach (GameObject _Weapon in m_Weapons)
        {
            _Weapon.GetComponent<WeaponIconScript>().HideIcon();
            yield return new WaitForSeconds(0.05f);
        }
        foreach (GameObject _Weapon in m_NewFoundWeapons)
        {
            _Weapon.GetComponent<WeaponIconScript>().HideIcon();
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Opens the bag one icon at a time. The first icon shows at once. While time is paused, for
    /// example during FoundNewItem, the rest wait until time resumes, because WaitForSeconds uses
    /// scaled time.
    /// </summary>
    IEnumerator ShowWeaponBag()
    {
        //Play open weapon bag animation
        foreach (GameObject _Weapon in m_Weapons)
        {
            _Weapon.GetComponent<WeaponIconScript>().ShowIcon();
            yield return new WaitForSeconds(0.05f);
        }
        foreach (GameObject _Weapon in m_NewFoundWeapons)
        {
            _Weapon.GetComponent<WeaponIconScript>().ShowIcon();
            yield return new WaitForSeconds(0.05f);
        }
    }

    #region ButtonClick
    /// <summary>
    /// Setting timeScale to 0 freezes both update procedures' clocks, Invoke timers and
    /// WaitForSeconds coroutines until ButtonGameResume.
    /// </summary>
    public void ButtonGamePause()
    {
        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Stop();
        GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_PauseAudio);

        m_GamePlayCanvas.SetActive(false);
        m_GamePauseCanvas.SetActive(true);
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Also closes the sound panel, so ButtonSetSoundClose can return to play through it.
    /// </summary>
    public void ButtonGameResume()
    {
        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();
        GlobalGameVariables.m_MainGameController.ClickSound();
        m_GamePlayCanvas.SetActive(true);
        m_GamePauseCanvas.SetActive(false);
        m_SetSoundCanvas.SetActive(false);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// In challenge mode a win moves straight to the next level: the level number goes up and
    /// GameStart runs again. The existing weapon icons are kept because
    /// ChallengeModeWeaponIsPrepared is set. Story mode ends the round.
    /// </summary>
    public void ButtonGameWinEnd(bool ShowLevelSelect)
    {
        switch (GlobalGameVariables.m_GameMode)
        {
            case GlobalGameVariables.GameMode.gmStoryMode:
                ButtonGameEnd(ShowLevelSelect);
                break;

            case GlobalGameVariables.GameMode.gmChallengeMode:
                GlobalGameVariables._ChallengeModeLevelNumber += 1;
                GlobalGameVariables.m_MainGameController.ClickSound();
                GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = m_LevelBGM;
                GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();

                m_GamePauseCanvas.SetActive(false);
                m_GameEndCanvas.SetActive(false);
                m_GameWinPanel.SetActive(false);
                m_GameLoosePanel.SetActive(false);
                //Continue Challenge Mode
                if (m_ThrowWeaponCR != null)
                    StopCoroutine(m_ThrowWeaponCR);
                GameStart();
                break;
        }
    }

    /// <summary>
    /// Leaves the round: destroys every bag icon, restores timeScale in case play was paused,
    /// closes the end screens and hands control to the main controller.
    /// </summary>
    public void ButtonGameEnd(bool ShowLevelSelect)
    {
        GlobalGameVariables.m_MainGameController.ClickSound();
        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = m_LevelBGM;
        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();
        foreach (GameObject _Weapon in m_Weapons)
        {
            Destroy(_Weapon);
        }
        foreach (GameObject _Weapon in m_NewFoundWeapons)
        {
            Destroy(_Weapon);
        }
        Time.timeScale = 1f;
        m_GamePauseCanvas.SetActive(false);
        m_GameEndCanvas.SetActive(false);
        m_GameWinPanel.SetActive(false);
        m_GameLoosePanel.SetActive(false);
        if (m_ThrowWeaponCR != null)
            StopCoroutine(m_ThrowWeaponCR);
        m_CMLevelInfoShowCanvas.SetActive(false);

        GlobalGameVariables.m_MainGameController.GameEnd(ShowLevelSelect);
    }

    /// <summary>
    /// Tears the round down, then asks the main controller to start the same mode again.
    /// </summary>
    public void ButtonGameReplay()
    {
        ButtonGameEnd(false);
        switch (GlobalGameVariables.m_GameMode)
        {
            case GlobalGameVariables.GameMode.gmStoryMode:
                GlobalGameVariables.m_MainGameController.StartNewStoryModeGame();
                break;
            case GlobalGameVariables.GameMode.gmChallengeMode:
                GlobalGameVariables.m_MainGameController.StartChallengeMode();
                break;
        }
    }

    /// <summary>
    /// Opens the sound panel with the sliders set to the stored volumes.
    /// </summary>
    public void ButtonSetSounds()
    {
        GlobalGameVariables.m_MainGameController.ClickSound();
        m_GamePauseCanvas.SetActive(false);
        m_SetSoundCanvas.SetActive(true);
        m_BGMVolumeSlider.value = GlobalGameVariables.m_BGMVolume;
        m_SFXVolumeSlider.value = GlobalGameVariables.m_SFXVolume;
    }

    /// <summary>
    /// Saves both volumes before resuming play.
    /// </summary>
    public void ButtonSetSoundClose()
    {
        PlayerPrefs.SetFloat("SetBGMVol", GlobalGameVariables.m_BGMVolume);
        PlayerPrefs.SetFloat("SetSFXVol", GlobalGameVariables.m_SFXVolume);
        ButtonGameResume();
    }

    public void SliderSetBGMVolume()
    {
        GlobalGameVariables.m_BGMVolume = m_BGMVolumeSlider.value;
        // The mixer takes decibels; 20·log10 converts the linear slider value: 1 gives 0 dB, 0.5
        // about −6 dB. A value of 0 gives negative infinity.
        MainMixer.SetFloat("BGMVol", Mathf.Log10(GlobalGameVariables.m_BGMVolume) * 20);
    }

    /// <summary>
    /// Same linear-to-decibel conversion as the music slider, applied to the effects group.
    /// </summary>
    public void SliderSetSFXVolume()
    {
        GlobalGameVariables.m_SFXVolume = m_SFXVolumeSlider.value;
        MainMixer.SetFloat("SFXVol", Mathf.Log10(GlobalGameVariables.m_SFXVolume) * 20);
    }

    public void ButtonPurchase()
    {
        GlobalGameVariables.m_MainGameController.ClickSound();
    }

    /// <summary>
    /// Resumes play before opening the leaderboard.
    /// </summary>
    public void ButtonScores()
    {
        ButtonGameResume();
        GlobalGameVariables.m_MainGameController.DoLeaderboard();
    }

    /// <summary>
    /// Toggles the bag, stopping the opposite animation first so only one runs.
    /// </summary>
    public void ChangeWeapon()
    {
        if (_WeaponBagIsShowing)
        {
            // Stopping by name only affects coroutines started with the string overload, as every
            // bag animation is, so the running one is stopped.
            StopCoroutine("ShowWeaponBag");
            _WeaponBagIsShowing = false;
            StartCoroutine("HideWeaponBag");
        }
        else
        {
            StopCoroutine("HideWeaponBag");
            _WeaponBagIsShowing = true;
            StartCoroutine("ShowWeaponBag");
        }
    }
    #endregion

    Coroutine m_ThrowWeaponCR;

    /// <summary>
    /// Runs one throw or shot and then reloads. Every call takes 5000 off m_InitialLevelPoint
    /// before the mode switch, so a shot whose ray hits nothing still costs it. The weapon count
    /// drops in throw mode, shot mode with a hit, and joystick mode alike.
    /// </summary>
    IEnumerator ThrowWeaponRoutine(Vector3 _StartPointer, Vector3 _TargetPointer, float _StartTime, float _EndTime)
    {
        //weapon handling and hand animation
        m_InitialLevelPoint -= 5000;
        switch (LastThrowingObjectScript.m_ControlMode)
        {
            case WeaponScript.WeaponControlMode.wcmThrow:
                
                GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation.Play(CurrentWeaponIconScript.m_ShotAnim.name);
                yield return new WaitForSeconds(LastThrowingObjectScript.m_ThrowTiming);

                GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(LastThrowingObjectScript.m_ThrowAudioEffect);
                // Moves the held weapon under the level and hands it over to physics.
                CurrentWeaponObject.transform.SetParent(GlobalGameVariables.m_MainGameController.NewLevelGenerated.transform);
                CurrentWeaponObject.GetComponent<Rigidbody>().isKinematic = false;
                // Quicker swipes throw harder. A 0.3 s swipe gives 1.1 − 0.3 = 0.8, which times
                // the default power 9 is 7.2 forward. Any swipe of 1 s or more gives 0.1, which is
                // raised to the floor of 4.
                float FlickSpeed = 1.1f - Mathf.Min(1f, _EndTime - _StartTime);
                // The velocity is built in camera space. A swipe across half the screen width with
                // power 7 gives 3.5 sideways, clamped to ±5. The upward part is clamped to 0..10,
                // so a downward swipe throws flat. TransformVector turns the result into world
                // space.
                Vector3 localVel = new Vector3(Mathf.Clamp((_TargetPointer.x - _StartPointer.x) * m_HorzPower / Screen.width, -5f, 5f), Mathf.Clamp((_TargetPointer.y - _StartPointer.y) * m_VertPower / Screen.height, 0f, 10f), Mathf.Max(4f , FlickSpeed * m_ThrowPower));
                CurrentWeaponObject.GetComponent<Rigidbody>().velocity = GlobalGameVariables.m_MainGameController.m_MainCamera.transform.TransformVector(localVel);
                // Adds a random spin between 5 and 30 on each axis for weapons that ask for it.
                if (LastThrowingObjectScript._GenerateAngularVelocity)
                    CurrentWeaponObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(5f, 30f), Random.Range(5f, 30f), Random.Range(5f, 30f));
                // Puts the weapon back on the default layer so the thrown weapon collides and can
                // be hit by rays again.
                CurrentWeaponObject.layer = LayerMask.NameToLayer("Default");
                LastThrowingObjectScript.Throw();

                break;

            case WeaponScript.WeaponControlMode.wcmShot:
                
                RaycastHit hitInfo;
                // The ray from the pointer sets the target. A miss ends the routine without
                // animation, sound or ammo use.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(_TargetPointer), out hitInfo))
                {
                    GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation.Play(CurrentWeaponIconScript.m_ShotAnim.name);
                    LastThrowingObjectScript.ShotAnimation();

                    yield return new WaitForSeconds(LastThrowingObjectScript.m_ThrowTiming);
                    
                    GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(LastThrowingObjectScript.m_ThrowAudioEffect);
                    GameObject WeaponBullet = Instantiate(LastThrowingObjectScript.m_SecondObject, LastThrowingObjectScript.m_ShotStartPoint.position, Quaternion.identity, GlobalGameVariables.m_MainGameController.NewLevelGenerated.transform);
                    // The bullet is launched toward the hit point from the weapon's shot start
                    // point. Longer presses give a smaller timing argument, down to 0.1.
                    WeaponBullet.GetComponent<Rigidbody>().velocity = GlobalGameVariables.FindInitialVelocity(WeaponBullet.transform.position, hitInfo.point, Mathf.Max(3f - (_EndTime - _StartTime), 0.1f), 0.11f);

                    WeaponBullet.GetComponent<WeaponScript>().Throw();

                    //CHALLENGE MODE, when materi raycast and hit mouse, then apply hit method to it
                    if (GlobalGameVariables.m_GameMode == GlobalGameVariables.GameMode.gmChallengeMode) {
                        // In challenge mode the mouse is hit as soon as the ray finds it, not when
                        // the bullet arrives; both mouse tags use the same handler.
                        if (hitInfo.transform != null) {
                            if (hitInfo.transform.CompareTag("LMouse"))
                                hitInfo.transform.GetComponent<TikusKecil>().Hit(hitInfo.point);
                            else if (hitInfo.transform.CompareTag("BMouse"))
                                hitInfo.transform.GetComponent<TikusKecil>().Hit(hitInfo.point);
                        }
                    }
                }
                else {
                    _InThrowingProcess = false;
                    yield break;
                }
                break;

            case WeaponScript.WeaponControlMode.wcmJoystick: //no 'throw' weapon type available

                break;
        }
        //Animate hand Ungrab, get new weapon and animate hand grab, reset 
        int WeaponCount = CurrentWeaponIconScript.Count - 1;
        // The icon count and the HUD count both show the reduced number.
        CurrentWeaponIconScript.Count = WeaponCount;
        CurrentWeaponIconScript.WeaponCount.text = WeaponCount.ToString("n0");
        m_WeaponCount.text = WeaponCount.ToString("n0");
        
        switch (LastThrowingObjectScript.m_ControlMode) {
            case WeaponScript.WeaponControlMode.wcmThrow:
                
                // Waits for the throw animation to finish before reloading the hand.
                while (GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation.isPlaying)
                {
                    yield return null;
                }

                if (WeaponCount > 0)
                {
                    GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation.Play(CurrentWeaponIconScript.m_UngrabAnim.name);
                    yield return new WaitForSeconds(GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation[CurrentWeaponIconScript.m_UngrabAnim.name].length);
                    CurrentWeaponObject = Instantiate(CurrentWeaponIconScript.m_WeaponPrefab);
                    CurrentWeaponObject.GetComponent<Rigidbody>().isKinematic = true;
                    // A whLeft weapon goes to m_RHandGrabPoint and any other to m_LHandGrabPoint.
                    // Local position and rotation are zeroed so it sits exactly on the grab point.
                    CurrentWeaponObject.transform.SetParent((CurrentWeaponIconScript.m_WeaponHandled == WeaponIconScript.WeaponHandled.whLeft) ? m_RHandGrabPoint.transform : m_LHandGrabPoint.transform, false);
                    CurrentWeaponObject.transform.localPosition = Vector3.zero;
                    CurrentWeaponObject.transform.localEulerAngles = Vector3.zero;
                    // Physics.Raycast's default mask leaves out Ignore Raycast, so the held weapon
                    // never blocks the shot ray.
                    CurrentWeaponObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                    GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation.Play(CurrentWeaponIconScript.m_GrabAnim.name);
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    // Out of ammo, so nothing is in the hand and the next ThrowWeapon opens the
                    // bag instead.
                    CurrentWeaponObject = null;
                    m_WeaponIcon.sprite = m_NoWeapon;
                }
                break;

            case WeaponScript.WeaponControlMode.wcmShot:
                
                // Shot weapons stay in the hand between shots and are only dropped when empty.
                if (WeaponCount <= 0)
                {
                    CurrentWeaponObject = null;
                    m_WeaponIcon.sprite = m_NoWeapon;
                }
                break;
        }
        // The routine releases the throw lock only here and on a shot miss.
        _InThrowingProcess = false;
    } 

    /// <summary>
    /// Plays the current weapon's ungrab clip, waits for its length, then removes the held weapon.
    /// </summary>
    IEnumerator HideHandAndWeapon() {
        GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation.Play(CurrentWeaponIconScript.m_UngrabAnim.name);
        yield return new WaitForSeconds(GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation[CurrentWeaponIconScript.m_UngrabAnim.name].length);
        if (CurrentWeaponObject != null)
            Destroy(CurrentWeaponObject);       
    }

    /// <summary>
    /// Swaps the held weapon once no throw is running. It plays the previous weapon's ungrab clip,
    /// replaces the hand object with a fresh copy of the new weapon, and sets up the controls for
    /// its mode. Passing the same icon twice just grabs it again.
    /// </summary>
    IEnumerator ChangeWeaponRoutine(GameObject _PrevWeapon, GameObject _CurrentWeapon)
    {
        while (_InThrowingProcess)
        {
            yield return null;
        }
        GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation.Play(_PrevWeapon.GetComponent<WeaponIconScript>().m_UngrabAnim.name);
        yield return new WaitForSeconds(GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation[_PrevWeapon.GetComponent<WeaponIconScript>().m_UngrabAnim.name].length);

        m_CurrentActiveWeapon = _CurrentWeapon;
        CurrentWeaponIconScript = m_CurrentActiveWeapon.GetComponent<WeaponIconScript>();

        if (CurrentWeaponObject != null)
            Destroy(CurrentWeaponObject);
        CurrentWeaponObject = Instantiate(CurrentWeaponIconScript.m_WeaponPrefab);
        CurrentWeaponObject.GetComponent<Rigidbody>().isKinematic = true;
        CurrentWeaponObject.transform.SetParent((CurrentWeaponIconScript.m_WeaponHandled == WeaponIconScript.WeaponHandled.whLeft) ? m_RHandGrabPoint.transform : m_LHandGrabPoint.transform, false);
        CurrentWeaponObject.transform.localPosition = Vector3.zero;
        CurrentWeaponObject.transform.localEulerAngles = Vector3.zero;
        CurrentWeaponObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        GlobalGameVariables.m_MainGameController.m_PlayerHandAnimation.Play(CurrentWeaponIconScript.m_GrabAnim.name);

        //prepare new control mode
        switch (CurrentWeaponIconScript.m_WeaponControlMode) {
            case WeaponScript.WeaponControlMode.wcmShot:
                GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localPosition = new Vector3(GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localPosition.x, m_ShotModeHandHeight, GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localPosition.z); 
                m_FlickSensor.SetActive(false);
                m_ShotButton.SetActive(true);
                m_ShotPointer.SetActive(true);
                // Shot mode turns the hand toward the pointer: the pointer's offset from the
                // centre, as a fraction of half the width, times the field of view. At three
                // quarters of the width with a 60° view this is 0.5 × 60 = 30°.
                GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles = new Vector3(GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles.x, (((m_ShotPointer.transform.position.x - Screen.width / 2) / (Screen.width / 2)) * Camera.main.fieldOfView), GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles.z);
                break;
            case WeaponScript.WeaponControlMode.wcmThrow:
                GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localPosition = new Vector3(GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localPosition.x, m_ThrowModeHandHeight, GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localPosition.z);
                m_FlickSensor.SetActive(true);
                m_ShotButton.SetActive(false);
                m_ShotPointer.SetActive(false);
                GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles = new Vector3(GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles.x, 0f, GlobalGameVariables.m_MainGameController.m_PlayerHand.transform.localEulerAngles.z);
                break;
            case WeaponScript.WeaponControlMode.wcmJoystick:
                break;
        }
        yield return new WaitForSeconds(0.5f);
    }
    #region GamePlay 
    /// <summary>
    /// Set while a throw routine runs. It blocks new throws and weapon selection and makes weapon
    /// swaps wait.
    /// </summary>
    bool _InThrowingProcess;
    /// <summary>
    /// Keeps the objective hint from triggering again while it is shown.
    /// </summary>
    bool _ObjectiveBalloonIsActive;

    /// <summary>
    /// Entry point for flick throws and the shot button. With no weapon in hand, the lock is
    /// released at once and the bag is opened if it is closed.
    /// </summary>
    public void ThrowWeapon(Vector3 _StartPointer, Vector3 _TargetPointer, float _StartTime, float _EndTime)
    {
        if (_InThrowingProcess)
            return;
        _InThrowingProcess = true;
        if (CurrentWeaponObject != null)
        {
            LastThrowingObjectScript = CurrentWeaponObject.GetComponent<WeaponScript>();
            m_ThrowWeaponCR = StartCoroutine(ThrowWeaponRoutine(_StartPointer, _TargetPointer, _StartTime, _EndTime));
        }
        else {
            _InThrowingProcess = false;
            if (!_WeaponBagIsShowing)
            {
                ChangeWeapon();
            }
        }
    }

    /// <summary>
    /// Ignored during a throw or for an empty weapon. Otherwise it updates the HUD icon and count,
    /// starts the swap and closes the bag.
    /// </summary>
    public void SelectWeapon(GameObject sender)
    {
        if (_InThrowingProcess)
            return;
        if (sender.GetComponent<WeaponIconScript>().Count > 0)
        {
            m_WeaponIcon.sprite = sender.GetComponent<WeaponIconScript>().WeaponIconImage.sprite;
            m_WeaponCount.text = sender.GetComponent<WeaponIconScript>().Count.ToString("n0");
            StartCoroutine(ChangeWeaponRoutine(m_CurrentActiveWeapon, sender));
            _WeaponBagIsShowing = false;
            StartCoroutine("HideWeaponBag");
        }
    }
    #endregion

    #region FoundNewItem
    /// <summary>
    /// Handles an easter egg hit: counts it, pauses time, adds its weapon icon at the end of the
    /// bag and shows the reveal banner. With three weapons and no earlier finds, the icon sits at
    /// −5 − 165 = −170 and the content grows to 225.
    /// </summary>
    public void FoundNewItem(GameObject _Sender, Vector3 ContactPos)
    {
        if (m_GameState == GameState.gsPlayWin)
            return;

        __FoundNewItem++;

        GlobalGameVariables.m_MainGameController.m_SFXAudioSource.PlayOneShot(m_FoundNewItemShow);
        Time.timeScale = 0f;
        int ItemCount = m_Weapons.Length + m_NewFoundWeapons.Count;
        int _CoordY = -5 - 55 * ItemCount;
        // The list entry is added as the prefab and replaced by the instance below, so later show,
        // hide and destroy calls act on the instance.
        m_NewFoundWeapons.Add(_Sender.GetComponent<EasterEgg>().m_GameIconPrefab);

        GameObject _Weapon = Instantiate(_Sender.GetComponent<EasterEgg>().m_GameIconPrefab, m_WeaponContent);
        _Weapon.SetActive(true);
        _Weapon.GetComponent<WeaponIconScript>().Initialization(_CoordY, _Sender.GetComponent<EasterEgg>().m_InitialCount);

        m_NewFoundWeapons[m_NewFoundWeapons.Count - 1] = _Weapon;
        m_WeaponContentRT.sizeDelta = new Vector2(m_WeaponContentRT.sizeDelta.x, Mathf.Abs(_CoordY - 55));
        _WeaponBagIsShowing = true;
        StartCoroutine("ShowWeaponBag");

        m_FoundNewItemImage.sprite = _Sender.GetComponent<EasterEgg>().m_DisplayImage;
        m_FoundNewItemName.sprite = _Sender.GetComponent<EasterEgg>().m_DisplayName;

        //showing object banner with our particle animation
        StartCoroutine(HideFoundNewItem(ContactPos));
    }

    /// <summary>
    /// Set by HideFoundNewItemDisplay to close the reveal banner early.
    /// </summary>
    bool _HideFoundNewItemPanel;

    /// <summary>
    /// Reveal sequence that runs on unscaled time, because FoundNewItem paused play. The hit
    /// particle flies from the contact point to one unit in front of the camera over 0.5 s. The
    /// banner stays until dismissed or until 5 s pass, then plays its hide animations and restores
    /// timeScale to 1.
    /// </summary>
    IEnumerator HideFoundNewItem(Vector3 ContactPos)
    {
        PlayCloudAnimation(ContactPos, 1f);
        m_FoundNewItemHitParticle.transform.position = ContactPos;
        m_FoundNewItemHitParticle.SetActive(true);

        float _StartTime = Time.unscaledTime;
        Vector3 TargetPos = Camera.main.transform.position + Camera.main.transform.forward; 
        while ((Time.unscaledTime - _StartTime) <= 0.5f) {
            m_FoundNewItemHitParticle.transform.position = Vector3.Lerp(ContactPos, TargetPos, (Time.unscaledTime - _StartTime) * 2f);
            yield return new WaitForEndOfFrame();
        }

        m_FoundNewItemParent.SetActive(true);
        _HideFoundNewItemPanel = false;
        _StartTime = Time.unscaledTime;
        while (!_HideFoundNewItemPanel)
        {
            if ((Time.unscaledTime - _StartTime) <= 5f)
                yield return null;
            else
                break;
        }

        m_FoundNewItemTitle.GetComponent<Animator>().SetTrigger("Hide");
        m_FoundNewItemImage.GetComponent<Animator>().SetTrigger("Hide");
        m_FoundNewItemName.GetComponent<Animator>().SetTrigger("Hide");

        yield return new WaitForSecondsRealtime(0.5f);

        m_FoundNewItemParent.SetActive(false);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Button hook; the banner coroutine sees the flag on its next frame.
    /// </summary>
    public void HideFoundNewItemDisplay() {
        _HideFoundNewItemPanel = true;
    }
    #endregion
}
