/*
 * Runs the main menu: it loads saved volume and tutorial settings, applies the volumes to an audio
 * mixer, and sizes the background to the screen. Buttons switch between the main, settings and
 * exit canvases. The volume sliders update the shared volume values and the mixer at once, while
 * ButtonSettingClose saves them. GoPlay shows the loading canvas and loads the GamePlay scene
 * asynchronously while a sprite animation runs.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenuController : MonoBehaviour
{
	[Header("Character")]
	[SerializeField]
	private Animation m_BowoAnimations;

	[Header("Audio")]
	[SerializeField]
	private AudioClip ButtonClick;
	public AudioMixer MainMixer;
	public Slider m_BGMVolumeSlider;
	public Slider m_SFXVolumeSlider;

	[Header("Canvas")]
	[SerializeField]
	private GameObject m_CanvasMessageBox;
	[SerializeField]
	private Text m_MessageBoxText;
	[SerializeField]
	private GameObject m_CanvasUtama;
	[SerializeField]
	private GameObject m_CanvasLoading;
	[SerializeField]
	private GameObject m_CanvasSetting;
	[SerializeField]
	private GameObject m_CanvasExit;
	[SerializeField]
	private GameObject m_BGObject;

	[Header("Loading Animation")]
	public Image m_LoadingImage;
	public Sprite[] m_LoadingSprites;

	private AudioSource m_AudioSource;

	// Start is called before the first frame update
	void Start()
	{
		GlobalGameVariables.LeaderBoardInitialization();

		/* Volume */
		GlobalGameVariables.m_BGMVolume = PlayerPrefs.GetFloat("SetBGMVol", 1f);
		GlobalGameVariables.m_SFXVolume = PlayerPrefs.GetFloat("SetSFXVol", 1f);
		GlobalGameVariables._Tutorial1Complete = PlayerPrefs.GetInt("Tut1", 0) == 1;

		// Turns a 0..1 linear volume into decibels: 1 gives 0 dB and 0.5 gives about -6. A value
		// of 0 gives negative infinity, so the slider minimum should stay above 0.
		MainMixer.SetFloat("BGMVol", Mathf.Log10(GlobalGameVariables.m_BGMVolume) * 20f);
		MainMixer.SetFloat("SFXVol", Mathf.Log10(GlobalGameVariables.m_SFXVolume) * 20f);

		m_AudioSource = GetComponent<AudioSource>();

		// Projects the screen's bottom-left corner into world space at a distance given by the
		// background's z, then scales the background from that point's absolute x and y, so its
		// size follows the screen size.
		Vector3 _ShrinkWidth = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, m_BGObject.transform.position.z));
		m_BGObject.transform.localScale = new Vector3(Mathf.Abs(_ShrinkWidth.x) * 0.12746f, Mathf.Abs(_ShrinkWidth.y) * 0.25f, 1f);
	}

	// Update is called once per frame
	void Update()
	{

	}

	/* Button Function */
	public void GoPlay()
	{
		m_AudioSource.PlayOneShot(ButtonClick);
		m_CanvasLoading.SetActive(true);
		// The loading canvas is shown before the load starts so its animation covers the whole
		// wait.
		StartCoroutine(LoadSelectedLevel("GamePlay"));
	}

	public void ButtonWantToExit()
	{
		m_AudioSource.PlayOneShot(ButtonClick);
		m_CanvasUtama.SetActive(false);
		m_CanvasExit.SetActive(true);
	}

	public void ButtonCancelExit()
	{
		m_AudioSource.PlayOneShot(ButtonClick);
		m_CanvasUtama.SetActive(true);
		m_CanvasExit.SetActive(false);
	}

	public void ButtonGoExit()
	{
		Application.Quit();
	}

	/* Setting Event & Function*/
	public void ButtonSetting()
	{
		m_AudioSource.PlayOneShot(ButtonClick);
		m_CanvasUtama.SetActive(false);
		m_CanvasSetting.SetActive(true);

		// The sliders are set from the stored values each time the panel opens, so they match what
		// the mixer uses.
		m_BGMVolumeSlider.value = GlobalGameVariables.m_BGMVolume;
		m_SFXVolumeSlider.value = GlobalGameVariables.m_SFXVolume;
	}

	public void ButtonSettingClose()
	{
		m_AudioSource.PlayOneShot(ButtonClick);
		m_CanvasUtama.SetActive(true);
		m_CanvasSetting.SetActive(false);

		/* Save Volume Settings */
		PlayerPrefs.SetFloat("SetBGMVol", GlobalGameVariables.m_BGMVolume);
		PlayerPrefs.SetFloat("SetSFXVol", GlobalGameVariables.m_SFXVolume);
	}

	/* Setting value changed handler */
	public void SliderSetBGMVolume()
	{
		GlobalGameVariables.m_BGMVolume = m_BGMVolumeSlider.value;
		// Same linear-to-decibel conversion as in Start, applied on every slider change.
		MainMixer.SetFloat("BGMVol", Mathf.Log10(GlobalGameVariables.m_BGMVolume) * 20f);
	}

	public void SliderSetSFXVolume()
	{
		GlobalGameVariables.m_SFXVolume = m_SFXVolumeSlider.value;
		MainMixer.SetFloat("SFXVol", Mathf.Log10(GlobalGameVariables.m_SFXVolume) * 20f);
	}

	/* Loading Async */
	IEnumerator LoadSelectedLevel(string SceneName)
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(SceneName);

		int _SpriteIdx = 1;
		while (!async.isDone)
		{
			// The frame advances every 0.04 seconds through indices 1 to 59 and then wraps to 0,
			// so m_LoadingSprites needs at least 60 entries.
			yield return new WaitForSeconds(0.04f);

			m_LoadingImage.sprite = m_LoadingSprites[_SpriteIdx];
			if (_SpriteIdx >= 59) _SpriteIdx = 0;
			else _SpriteIdx++;
		}
	}

	/* Message Box */
    public void ShowMessage(string _Text)    
    {
        m_CanvasMessageBox.SetActive(true);
        m_MessageBoxText.text = _Text;
        // Pauses scaled time until ButtonHideMessageBox restores it.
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
        string _ShowLeaderboardOutput = GlobalGameVariables.ShowLeaderboard();
        if (_ShowLeaderboardOutput != string.Empty)
            ShowMessage(_ShowLeaderboardOutput);
    }
}
