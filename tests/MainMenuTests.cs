/*
 * Drives the main menu scene: saved volumes and tutorial state at start, the settings and exit
 * canvases, the leaderboard sign-in paths, and loading into GamePlay. Each test begins with
 * Scenes.Start. The leaderboard tests read what the PlayGamesPlatform instance recorded: the
 * scores it reported and how often it showed the leaderboard. LateSignIn stands in as
 * Social.Active when sign-in must answer only after DoLeaderboard has returned.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Reads an exposed mixer parameter in dB. It asserts that GetFloat found the parameter before
    /// returning its value.
    /// </summary>
    static float Mixer(string name)
    {
        float value;
        Assert.True(Play.Find("MainMenuController").GetComponent<MainMenuController>().MainMixer.GetFloat(name, out value));
        return value;
    }

    [Fact]
    public void StartAppliesTheSavedVolumesAndTutorial()
    {
        Scenes.Start();
        // The preferences are set after Scenes.Start but before MainScreen loads, so the menu
        // reads them when it starts.
        PlayerPrefs.SetFloat("SetBGMVol", 0.5f);
        PlayerPrefs.SetFloat("SetSFXVol", 1f);
        PlayerPrefs.SetInt("Tut1", 1);
        Engine.LoadScene("MainScreen");
        Play.Wait(0.1f);
        // The expected dB values equal 20·log10 of the saved volume: 0.5 gives −6.021 dB, and 1
        // gives 0 dB.
        Assert.Equal(-6.021f, Mixer("BGMVol"), 3);
        Assert.Equal(0f, Mixer("SFXVol"), 3);
        Assert.True(GlobalGameVariables._Tutorial1Complete);
        Play.NoErrors();
    }

    [Fact]
    public void SettingsShowTheVolumesSetTheMixerAndSave()
    {
        Scenes.Start();
        Play.Do("call MainMenuController ButtonSetting");
        Assert.True(Play.Active("m_CanvasSetting"));
        Assert.False(Play.Active("m_CanvasUtama"));
        // Nothing is saved, so the BGM slider shows 1.
        Assert.Equal(1f, Play.Get<UnityEngine.UI.Slider>("m_BGMVolumeSlider").value);
        Play.Do("set m_SFXVolumeSlider 0.25");
        // A slider value of 0.25 gives 20·log10(0.25) = −12.041 dB on the SFX mixer parameter.
        Assert.Equal(-12.041f, Mixer("SFXVol"), 3);
        Play.Do("call MainMenuController ButtonSettingClose");
        Assert.True(Play.Active("m_CanvasUtama"));
        // Closing saves both volumes. BGM was left alone, so it is saved as 1.
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("SetSFXVol", 1f));
        Assert.Equal(1f, PlayerPrefs.GetFloat("SetBGMVol", 0f));
    }

    [Fact]
    public void ExitAsksAndQuits()
    {
        Scenes.Start();
        Play.Do("call MainMenuController ButtonWantToExit");
        Assert.True(Play.Active("m_CanvasExit"));
        Assert.False(Play.Active("m_CanvasUtama"));
        Play.Do("call MainMenuController ButtonCancelExit");
        Assert.False(Play.Active("m_CanvasExit"));
        Assert.True(Play.Active("m_CanvasUtama"));
        Play.Do("call MainMenuController ButtonGoExit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LeaderboardWithSignInRefusedShowsLoginFailedAndStopsTime()
    {
        Scenes.Start();
        // Sign-in is not allowed here, so the call shows "Login failed", stops time and reports no
        // score.
        Play.Do("call MainMenuController DoLeaderboard");
        Assert.True(Play.Active("m_CanvasMessageBox"));
        Assert.Equal("Login failed", Play.Text("m_MessageBoxText"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(PlayGamesPlatform.Instance.reportedScores);
        Play.Do("call MainMenuController ButtonHideMessageBox");
        Assert.False(Play.Active("m_CanvasMessageBox"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LeaderboardOpensWhenSignInAnswersAfterTheCall()
    {
        Scenes.Start();
        LateSignIn late = new LateSignIn();
        // With LateSignIn active, Authenticate only stores the callback, so DoLeaderboard returns
        // before sign-in answers.
        Social.Active = late;
        Play.Do("call MainMenuController DoLeaderboard");
        // While the answer is pending, no message box appears.
        Assert.False(Play.Active("m_CanvasMessageBox"));
        late.Answer();
        // Once sign-in succeeds, the stored callback shows the leaderboard once and reports one
        // score.
        Assert.Equal(1, late.m_Platform.leaderboardShown);
        Assert.Single(late.m_Platform.reportedScores);
    }

    [Fact]
    public void SignedInLeaderboardGetsTheTotalAndEachBetterWin()
    {
        Scenes.Start();
        PlayGamesPlatform.Instance.signInAllowed = true;
        Play.Do("call MainMenuController DoLeaderboard");
        Assert.False(Play.Active("m_CanvasMessageBox"));
        Assert.Equal(1, PlayGamesPlatform.Instance.leaderboardShown);
        // The first report sends the total, which is 0 because no level points are saved.
        Assert.Equal(new KeyValuePair<string, long>(GlobalGameVariables.leaderboardID, 0), Assert.Single(PlayGamesPlatform.Instance.reportedScores));
        Play.Do("call MainMenuController GoPlay");
        Play.Wait(1f);
        Story.StartLevel("A:1");
        // Tut1 is not saved, so the tutorial appears and must be closed before throwing.
        Play.Do("call LevelA1Controller TutorialOKButton");
        Play.Wait(1.5f);
        Story.Win();
        long total = PlayerPrefs.GetInt("LevelPointA1", 0);
        Assert.True(total > 0);
        // After the win a second report follows. A1 is the only level with points, so its saved
        // points equal the reported total.
        Assert.Equal(new KeyValuePair<string, long>(GlobalGameVariables.leaderboardID, total), PlayGamesPlatform.Instance.reportedScores[1]);
        Play.NoErrors();
    }

    [Fact]
    public void PlayShowsLoadingCyclesItsSpritesAndLoadsGamePlay()
    {
        Scenes.Start();
        Sprite first = Play.Get<UnityEngine.UI.Image>("m_LoadingImage").sprite;
        Play.Do("call MainMenuController GoPlay");
        Assert.True(Play.Active("m_CanvasLoading"));
        // After 0.2 s the menu is still loading, but the loading image has already moved on from
        // its first sprite.
        Play.Wait(0.2f);
        Assert.Equal("MainScreen", Engine.SceneName);
        Assert.NotSame(first, Play.Get<UnityEngine.UI.Image>("m_LoadingImage").sprite);
        Play.Wait(0.5f);
        // By about 0.7 s after GoPlay, the GamePlay scene and its level select are up.
        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.True(Play.Active("m_LevelSelectorController"));
        Play.NoErrors();
    }
}

/// <summary>The Play Games platform with a sign-in that answers only when the test says, as a real one answers later.</summary>
class LateSignIn : ISocialPlatform, ILocalUser
{
    /// <summary>
    /// Every member except Authenticate forwards to this platform instance.
    /// </summary>
    public readonly PlayGamesPlatform m_Platform = PlayGamesPlatform.Activate();
    /// <summary>
    /// Holds the callback from Authenticate until Answer passes it on. It stays null until
    /// Authenticate is called.
    /// </summary>
    System.Action<bool> m_Callback;

    public bool authenticated { get { return m_Platform.authenticated; } }
    /// <summary>
    /// The object is its own local user, so the menu's sign-in call lands in Authenticate below.
    /// </summary>
    public ILocalUser localUser { get { return this; } }
    public void Authenticate(System.Action<bool> callback) { m_Callback = callback; }
    public void ReportScore(long score, string board, System.Action<bool> callback) { m_Platform.ReportScore(score, board, callback); }
    public void ShowLeaderboardUI() { m_Platform.ShowLeaderboardUI(); }

    /// <summary>Sign-in answers now, with success.</summary>
    public void Answer()
    {
        // Sign-in is allowed before the stored callback is forwarded, so the platform answers with
        // success.
        m_Platform.signInAllowed = true;
        m_Platform.Authenticate(m_Callback);
    }
}
