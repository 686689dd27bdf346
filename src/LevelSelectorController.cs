/*
 * Drives the level-selection menu. Button handlers switch between the game-mode, environment and
 * per-environment level canvases, and a level button hands the chosen environment and mission to
 * the main game controller. On start it reads saved points and unlock flags for environment A from
 * PlayerPrefs, totals the points into a global value and sets up each icon. Only environment A is
 * wired up; the B, C and D cases do nothing.
 */
using UnityEngine;

public class LevelSelectorController : MonoBehaviour {

	[Header("Selector")]
	[SerializeField]
	GameObject	m_CanvasSelectGameMode;
	[SerializeField]
	GameObject	m_CanvasSelectEnvironment;
	[SerializeField]
	GameObject[] m_CanvasSelectEnvLevels;

	[Header("Levels")]
	[SerializeField]
	GameObject[] m_LevelsA;
	[SerializeField]
	GameObject[] m_LevelsB;
	[SerializeField]
	GameObject[] m_LevelsC;
	[SerializeField]
	GameObject[] m_LevelsD;


	/// <summary>
	/// Recorded by EnvironmentSelectButton so that BackToSelectEnvironmentButton knows which level
	/// canvas to hide.
	/// </summary>
	char _LastSelectedEnv;

	// Use this for initialization
	void Start () {

		// Keys are 1-based: array index i reads LevelPointA{i+1} and LevelActA{i+1}, and the first
		// level is always shown unlocked whatever its saved flag.
		GlobalGameVariables._GlobalTotalPoint = PlayerPrefs.GetInt("LevelPointA1", 0);
		m_LevelsA[0].GetComponent<LevelIconSelector>().Initialization(GlobalGameVariables._GlobalTotalPoint, true);

		for(int i = 1; i < m_LevelsA.Length; ++i) {
			int LevelPoint = PlayerPrefs.GetInt("LevelPointA" + (i + 1).ToString(), 0);
			GlobalGameVariables._GlobalTotalPoint += LevelPoint;

			int LevelActiveFactor = PlayerPrefs.GetInt("LevelActA" + (i + 1).ToString(), 0);
			m_LevelsA[i].GetComponent<LevelIconSelector>().Initialization(LevelPoint, LevelActiveFactor > 0);
		}

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void RefreshLevelIcon(string _Level) {

		char _LevelEnv = _Level[0];
		// For "A3" this gives env 'A' and index 2, which reads keys LevelPointA3 and LevelActA3; a
		// non-numeric suffix makes int.Parse throw.
		int _LevelMis = int.Parse(_Level.Substring(1)) - 1;

		switch(_LevelEnv) {
			// Environment A
		case 'A':
			int NowFactor = -1;
			if(_Level == "A1")	NowFactor = 1;
			else	NowFactor = PlayerPrefs.GetInt("LevelActA" + (_LevelMis + 1).ToString(), 0);
			m_LevelsA[_LevelMis].GetComponent<LevelIconSelector>().Initialization(PlayerPrefs.GetInt("LevelPointA" + (_LevelMis + 1).ToString(), 0), NowFactor > 0);
			break;
		case 'B':
			break;
		case 'C':
			break;
		case 'D':
			break;
		}

	}

	public void LevelSelectButton(string Miss_Env) {

		string[] _temp = Miss_Env.Split(':');

		char _env = _temp[0][0];
		// Expects "env:mission", so "A:3" gives 'A' and 3; the mission number is passed on as
		// given, not made zero-based.
		int _miss = int.Parse(_temp[1]);

		GlobalGameVariables.m_MainGameController.ClickSound();

		GlobalGameVariables.m_MainGameController.CurrentEnv = _env;
		GlobalGameVariables.m_MainGameController.CurrentMission = _miss;
		GlobalGameVariables.m_MainGameController.StartNewStoryModeGame();
	
	}

	public void BackToMainMenuButton() {

		GlobalGameVariables.m_MainGameController.ClickSound();
		GlobalGameVariables.m_MainGameController.BackToMainMenu();

	}

	public void BackToSelectModeButton() {

		GlobalGameVariables.m_MainGameController.ClickSound();
		m_CanvasSelectGameMode.SetActive(true);
		m_CanvasSelectEnvironment.SetActive(false);

	}

	public void BackToSelectEnvironmentButton() {

		GlobalGameVariables.m_MainGameController.ClickSound();
		m_CanvasSelectEnvironment.SetActive(true);

		switch(_LastSelectedEnv) {
			// Environment A
		case 'A':
			m_CanvasSelectEnvLevels[0].SetActive(false);
			break;
			// Environment B
		case 'B':
			break;
			// Environment C
		case 'C':
			break;
			// Environment D
		case 'D':
			break;
		}

	}

	public void GameModeSelectButton(int _GameMode) {

		GlobalGameVariables.m_MainGameController.ClickSound();

		switch(_GameMode) {
			// Story Mode
		case 1:
			GlobalGameVariables.m_GameMode = GlobalGameVariables.GameMode.gmStoryMode;
			m_CanvasSelectGameMode.SetActive(false);
			m_CanvasSelectEnvironment.SetActive(true);
			break;
			// Challenge Mode
		case 2:
			// When challenge mode is disabled the click only plays the sound and the menu stays as
			// it is; any other mode number also does nothing.
			if(GlobalGameVariables.bChallengeModeEnabled) {
				GlobalGameVariables.m_GameMode = GlobalGameVariables.GameMode.gmChallengeMode;
				GlobalGameVariables.m_MainGameController.StartChallengeMode();
			}
			break;
		}

	}

	public void EnvironmentSelectButton(string _Env) {

		GlobalGameVariables.m_MainGameController.ClickSound();

		_LastSelectedEnv = _Env[0];

		switch(_LastSelectedEnv) {
			// Environment A
		case 'A':
			// Only environment A opens a level canvas; other letters leave the environment canvas
			// showing.
			m_CanvasSelectEnvironment.SetActive(false);
			m_CanvasSelectEnvLevels[0].SetActive(true);
			break;
			// Environment B
		case 'B':
			break;
			// Environment C
		case 'C':
			break;
			// Environment D
		case 'D':
			break;
		}

	}

}
