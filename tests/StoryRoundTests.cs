/*
 * Plays story rounds past the A1 basics: A2's and A3's intros, props, start times and unlocks, and
 * A1's timer hints, hurry phase, easter egg and found-item banner. They also cover pause and sound
 * settings, ending and replaying a level, and the look-around camera. Each test reaches play
 * through Story.ToLevelSelect or Story.PlayA1, which start from Scenes.Start with the saved keys
 * given. Story.WaitUntilLeft steps frames until the clock reaches a given number of seconds left,
 * so checks on either side of a time limit are exact to within a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryRoundTests
{
    [Fact]
    public void A2PlaysItsIntroShowsItsPropsDarkensTheSmokeAndUnlocksA3()
    {
        // The tutorial is marked done and A2 is unlocked, so A2 can be picked straight from the
        // level select.
        Story.ToLevelSelect(("Tut1", 1), ("LevelActA2", 1));
        Play.Do("call m_LevelSelectorController LevelSelectButton A:2");
        Play.Wait(1f);
        // Unlike A1's first start, A2 shows the skip button at once.
        Assert.True(Play.Active("m_AnimationSkipButton"));
        Assert.Equal("intro_dapur", Play.Get<Animation>("m_Intro_Animation_Block").playing);
        Assert.False(Play.Active("m_Kucing"));
        // A2 needs only one skip, while StartLevel skips twice only for "A:1".
        Play.Do("call MainGameController SkipIntroAnimation");
        Play.Wait(0.5f);
        Assert.True(Play.Active("m_Kucing") && Play.Active("m_Spatula") && Play.Active("m_Teflon") && Play.Active("m_TelurCeplok"));
        // The clock starts at 120 s, and at most about one second has passed since then.
        Assert.InRange(Story.Game.__TimeInSeconds, 119f, 120f);
        float smoke = Play.Get<ParticleSystem>("m_AsapKompor").main.startColor.a;
        Play.Wait(3f);
        // The stove smoke's start alpha has risen after 3 s.
        Assert.True(Play.Get<ParticleSystem>("m_AsapKompor").main.startColor.a > smoke);
        Assert.Equal("baju_A2", Play.Get<SkinnedMeshRenderer>("m_BowoBodyMeshRenderer").materials[0].name);
        Story.Win();
        // Winning A2 unlocks A3.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelActA3", 0));
        Play.NoErrors();
    }

    [Fact]
    public void A3StartsAtOneThirtyAndItsWinOpensChallengeMode()
    {
        Story.ToLevelSelect(("Tut1", 1), ("LevelActA2", 1), ("LevelActA3", 1));
        // The challenge lock still shows, since LevelActB1 is saved only by A3's win.
        Assert.True(Play.Active("m_ChallengeLock"));
        Story.StartLevel("A:3");
        Assert.True(Play.Active("m_StickXBOX") && Play.Active("m_Piring") && Play.Active("m_Sendok"));
        // Between 89 and 90 s left means A3 starts at 1:30.
        Assert.InRange(Story.Game.__TimeInSeconds, 89f, 90f);
        Story.Win();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelActB1", 0));
        Assert.True(GlobalGameVariables.bChallengeModeEnabled);
        // activeSelf checks the lock's own flag, whether or not its parent canvas is showing.
        Assert.False(Engine.Find("m_ChallengeLock").activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TimerShowsTheHintPointsAtAnEggAndHurriesAtThirtySeconds()
    {
        Story.PlayA1();
        Assert.False(Play.Active("m_ObjectiveHintPivot"));
        // Between 112 and 111 s left, about 8 to 9 s into play, the easter egg pointer appears.
        Story.WaitUntilLeft(112f);
        Assert.False(Play.Active("m_EasterEggPointer"));
        Story.WaitUntilLeft(111f);
        Assert.True(Play.Active("m_EasterEggPointer"));
        Assert.True(Play.Active("EasterEggA1_Mouse"));
        Vector3 egg = Camera.main.WorldToScreenPoint(Play.Find("EasterEggA1").transform.position);
        // The pointer's x matches the egg's screen x to 2 decimals.
        Assert.Equal(egg.x, Play.Find("m_EasterEggPointer").transform.position.x, 2);
        Play.Wait(5.1f);
        Assert.False(Play.Active("m_EasterEggPointer"));
        // The objective hint shows at 91 s left. The 90 s still to play is the "1.5 minutes" in
        // its text.
        Story.WaitUntilLeft(91f);
        Assert.True(Play.Active("m_ObjectiveHintPivot"));
        Assert.Equal("Wake Bowo up in 1.5 minutes!", Play.Text("m_ObjectiveHintText"));
        Play.Wait(5.1f);
        Assert.False(Play.Active("m_ObjectiveHintPivot"));
        // The state changes exactly at 30 s: at 30.05 s it is still normal time.
        Story.WaitUntilLeft(30.05f);
        Assert.Equal(GameController.GameState.gsPlayNormalTime, Story.Game.m_GameState);
        Story.WaitUntilLeft(30f);
        Assert.Equal(GameController.GameState.gsPlayHurryTime, Story.Game.m_GameState);
        Assert.Equal("hurry_bgm", Play.Get<AudioSource>("m_BGMAudioSource").clip.name);
        Assert.Contains("Hurry", Play.Get<Animator>("m_Bowo").triggers);
        Play.NoErrors();
    }

    [Fact]
    public void AThrowIntoAnEggFindsANewWeaponThatCountsInTheWin()
    {
        Story.PlayA1();
        // This flick ends at (1463, 404) instead of straight up, and lands in the A1 egg.
        Story.Throw(823f, 204f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Active("m_FoundNewItemParent"));
        Assert.Equal("SandalA1_image", Play.Get<Image>("m_FoundNewItemImage").sprite.name);
        // Finding the sandal adds its icon with a count of 5.
        Assert.Equal(5, Play.Get<WeaponIconScript>("WeaponIcon_SandalA1").Count);
        Play.Do("call m_GameController HideFoundNewItemDisplay");
        Play.Wait(0.6f);
        Assert.False(Play.Active("m_FoundNewItemParent"));
        Assert.Equal(1f, Time.timeScale);
        Story.Win();
        // The win panel counts the item found during the round.
        Assert.Equal("1 new item", Play.Text("m_TextNewItems"));
        Play.NoErrors();
    }

    [Fact]
    public void FoundItemBannerClosesByItselfAfterFiveSeconds()
    {
        Story.PlayA1();
        Story.Throw(823f, 204f);
        Play.Wait(4f);
        // The banner is still up at 4 s and gone by 5.5 s. It closes by itself even though time
        // was stopped while it showed.
        Assert.True(Play.Active("m_FoundNewItemParent"));
        Play.Wait(1.5f);
        Assert.False(Play.Active("m_FoundNewItemParent"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTimeAndMusicAndTheSoundSettingsAreSaved()
    {
        Story.PlayA1();
        Play.Do("call m_GameController ButtonGamePause");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Play.Get<AudioSource>("m_BGMAudioSource").isPlaying);
        Assert.True(Play.Active("m_GamePauseCanvas"));
        string timer = Play.Text("m_Timer");
        Play.Wait(2f);
        // With time at zero, two seconds of frames leave the timer text unchanged.
        Assert.Equal(timer, Play.Text("m_Timer"));
        Play.Do("call m_GameController ButtonSetSounds");
        Assert.True(Play.Active("m_SetSoundCanvas"));
        Play.Do("set m_BGMVolumeSlider 0.5");
        float db;
        Story.Game.MainMixer.GetFloat("BGMVol", out db);
        // A volume of 0.5 gives 20·log10(0.5) = −6.021 dB.
        Assert.Equal(-6.021f, db, 3);
        Play.Do("call m_GameController ButtonSetSoundClose");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SetBGMVol", 1f));
        // Closing the sound settings saves the volume and resumes both time and music.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Get<AudioSource>("m_BGMAudioSource").isPlaying);
        Assert.False(Play.Active("m_SetSoundCanvas"));
        Assert.True(Play.Active("m_GamePlayCanvas"));
        Play.Do("call m_GameController ButtonGamePause");
        Play.Do("call m_GameController ButtonScores");
        Assert.False(Play.Active("m_GamePauseCanvas"));
        // Sign-in is not allowed in this test, so the scores button ends in "Login failed".
        Assert.Equal("Login failed", Play.Text("m_MessageBoxText"));
        Play.NoErrors();
    }

    [Fact]
    public void EndReturnsToLevelSelectAndReplayStartsTheLevelAgain()
    {
        Story.PlayA1();
        Play.Do("call m_GameController ButtonGameEnd true");
        Play.Wait(0.1f);
        Assert.True(Play.Active("m_LevelSelectorController"));
        // Ending the level deactivates the game controller and removes the level's weapon icons
        // and controller.
        Assert.False(Play.Active("m_GameController"));
        Assert.Null(Engine.Find("WeaponIcon_Ball"));
        Assert.Null(Engine.Find("LevelA1Controller"));
        Story.StartLevel("A:1");
        Play.Wait(1.5f);
        // Replay first shows the loading canvas, then plays A1's intro again.
        Play.Do("call m_GameController ButtonGameReplay");
        Assert.True(Play.Active("m_LoadingCanvas"));
        Assert.False(Play.Active("m_LevelSelectorController"));
        Play.Wait(1f);
        Assert.Equal("Hey.... look at him!", Play.Text("m_IntroSubtitle"));
        // Exactly one active LevelA1Controller exists after the replay, not one per start.
        Assert.Single(Engine.Objects, go => go.activeInHierarchy && go.GetComponent<LevelA1Controller>() != null);
        Play.NoErrors();
    }

    [Fact]
    public void DraggingTheLookAroundPanelTurnsTheCameraWhichCoastsToAStop()
    {
        Story.PlayA1();
        Transform camera = Play.Find("m_MainCamera").transform;
        Play.Do("down LookAroundPanel 600 360");
        Play.Do("drag LookAroundPanel 700 360");
        Engine.Step();
        Play.Do("drag LookAroundPanel 800 360");
        Engine.Step();
        // Two 100 px drags, 200 px in all, turn the camera to 4° yaw.
        Assert.Equal(4f, camera.localEulerAngles.y, 1);
        Play.Do("up LookAroundPanel 800 360");
        Play.Wait(1f);
        float first = camera.localEulerAngles.y - 4f;
        Play.Wait(1f);
        float second = camera.localEulerAngles.y - 4f - first;
        // After release the camera keeps turning, and it turns less in the second second than in
        // the first.
        Assert.True(first > 0f && second > 0f && second < first);
        Play.NoErrors();
    }
}
