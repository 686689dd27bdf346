/*
 * Drives level A1 and its level select through the Story and Play helpers. Each test starts from
 * Scenes.Start, by way of Story.ToLevelSelect or Story.PlayA1, and first saves the PlayerPrefs it
 * needs. The tests then check the results on screen, in PlayerPrefs and in GlobalGameVariables.
 * They cover the level select, the first-start intro and tutorial, throws, weapons, winning and
 * losing. Throws go through Story.Throw, which sends a flick to the sensor and then waits for the
 * next grab.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelA1Tests
{
    [Fact]
    public void LevelSelectShowsSavedPointsAndLocksAndSwitchesPanels()
    {
        // Saves 1234 points for A1 and 50 for A2, and unlocks A2. Nothing is saved for A3 or B1,
        // so those stay locked.
        Story.ToLevelSelect(("LevelPointA1", 1234), ("LevelPointA2", 50), ("LevelActA2", 1));
        Assert.Equal("GamePlay", Engine.SceneName);
        // The challenge lock shows because LevelActB1 is not saved here.
        Assert.True(Play.Active("m_ChallengeLock"));
        Play.Do("call m_LevelSelectorController GameModeSelectButton 1");
        Assert.True(Play.Active("m_CanvasSelectEnvironment"));
        Assert.False(Play.Active("m_CanvasSelectGameMode"));
        Play.Do("call m_LevelSelectorController EnvironmentSelectButton A");
        Assert.True(Play.Active("m_CanvasSelectEnvLevelsA"));
        // The expected text uses the same "n0" format, so its group separators follow the current
        // culture. A2's 50 needs no separator, so it compares as plain text.
        Assert.Equal((1234).ToString("n0"), Play.Text("LevelA1Score"));
        Assert.Equal("50", Play.Text("LevelA2Score"));
        Assert.False(Play.Active("LevelA2Lock"));
        // A3 has no LevelActA3 key, so its lock shows and its button is disabled.
        Assert.True(Play.Active("LevelA3Lock"));
        Assert.False(Play.Get<Button>("LevelA3Image").enabled);
        // The total is the sum of the saved level points: 1234 + 50 = 1284.
        Assert.Equal(1284, GlobalGameVariables._GlobalTotalPoint);
        Play.Do("call m_LevelSelectorController BackToSelectEnvironmentButton");
        Assert.False(Play.Active("m_CanvasSelectEnvLevelsA"));
        Play.Do("call m_LevelSelectorController BackToSelectModeButton");
        Assert.True(Play.Active("m_CanvasSelectGameMode"));
        Play.Do("call m_LevelSelectorController BackToMainMenuButton");
        // Returning to the main menu loads a scene, so one second passes before the scene name is
        // checked.
        Play.Wait(1f);
        Assert.Equal("MainScreen", Engine.SceneName);
        Play.NoErrors();
    }

    [Fact]
    public void ChallengeLockHidesOnceB1IsUnlocked()
    {
        Story.ToLevelSelect(("LevelActB1", 1));
        Assert.False(Play.Active("m_ChallengeLock"));
    }

    [Fact]
    public void FirstStartPlaysTheIntroThenTheTutorialWithTimeStopped()
    {
        // No Tut1 key is saved, so this start counts as the first and the tutorial appears.
        Story.ToLevelSelect();
        Play.Do("call m_LevelSelectorController LevelSelectButton A:1");
        Assert.True(Play.Active("m_LoadingCanvas"));
        Play.Wait(1f);
        Assert.False(Play.Active("m_LoadingCanvas"));
        Assert.Equal("Hey.... look at him!", Play.Text("m_IntroSubtitle"));
        // On A1's first start the skip button stays hidden while the first subtitle shows.
        Assert.False(Play.Active("m_AnimationSkipButton"));
        Play.Wait(3.1f);
        Assert.Equal("The laziest man on earth alive", Play.Text("m_IntroSubtitle"));
        // The first skip ends the subtitle part and shows the second block. The second skip closes
        // the intro canvas. Story.StartLevel repeats both skips for "A:1".
        Play.Do("call MainGameController SkipIntroAnimation");
        Play.Wait(0.2f);
        Assert.False(Play.Active("m_IntroSubtitle"));
        Assert.True(Play.Active("m_Intro2_Animation_Block"));
        Play.Do("call MainGameController SkipIntroAnimation");
        Play.Wait(0.5f);
        Assert.False(Play.Active("m_IntroAnimationCanvas"));
        Assert.True(Play.Active("m_CanvasTutorialHowToPlay"));
        // The tutorial holds time at zero, so the clock still reads 2:00 (120 s) and the ball
        // count is 10.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("2:00", Play.Text("m_Timer"));
        Assert.Equal("10", Play.Text("Count_Ball"));
        Play.Do("call LevelA1Controller TutorialOKButton");
        Assert.Equal(1f, Time.timeScale);
        // Tut1 is saved as 1, so later starts skip the tutorial.
        Assert.Equal(1, PlayerPrefs.GetInt("Tut1", 0));
        Play.Wait(1.5f);
        Assert.Equal("Ball", Story.Held().m_FirstObject.name.Replace("_Whole", ""));
        // After 1.5 s at time scale 1, 120 − 1.5 = 118.5 s remain, which shows as 1:58.
        Assert.Equal("1:58", Play.Text("m_Timer"));
        Play.NoErrors();
    }

    [Fact]
    public void LaterStartsSkipTheTutorial()
    {
        Story.PlayA1();
        // The tutorial canvas must not exist at all, not merely be inactive.
        Assert.True(Engine.Find("m_CanvasTutorialHowToPlay") == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameController.GameState.gsPlayNormalTime, Story.Game.m_GameState);
    }

    [Fact]
    public void SwipeThrowsTheWeaponOntoBowoAndWakesHimUp()
    {
        Story.PlayA1();
        WeaponScript ball = Story.Held();
        // The default flick moves 113 px up in 0.1 s.
        Story.Throw();
        Assert.NotSame(ball, Story.Held());
        // One throw takes the ball count from 10 to 9, in both the hand display and the icon.
        Assert.Equal("9", Play.Text("m_WeaponCount"));
        Assert.Equal("9", Play.Text("Count_Ball"));
        Assert.True(int.Parse(Play.Text("m_Point")) > 0);
        Assert.True(Play.Get<Image>("m_WakeupSlider").fillAmount > 0f);
        Assert.Contains("HitHard", Play.Get<Animator>("m_Bowo").triggers);
        Assert.True(ball.transform.position.z > 5f);
        Play.NoErrors();
    }

    [Fact]
    public void BlastWeaponShakesTheCameraAndAddsItsPoints()
    {
        Story.PlayA1();
        Play.Do("call WeaponIcon_Bomb SelectWeapon");
        Play.Wait(1f);
        Story.Throw();
        int points = int.Parse(Play.Text("m_Point"));
        Transform camera = Play.Find("m_MainCamera").transform;
        Vector3 rest = camera.position;
        bool moved = false;
        // Steps at most 60 frames and stops at the first frame where the camera has left its rest
        // position.
        for (int i = 0; i < 60 && !moved; i++)
        {
            Engine.Step();
            moved = camera.position != rest;
        }
        Assert.True(moved);
        Assert.True(int.Parse(Play.Text("m_Point")) > points);
        Play.NoErrors();
    }

    [Fact]
    public void GlassBreaksOnImpact()
    {
        Story.PlayA1();
        Play.Do("call WeaponIcon_Glass SelectWeapon");
        Play.Wait(1f);
        WeaponScript glass = Story.Held();
        Story.Throw();
        // On impact the glass freezes its body, and its first object is swapped for the second.
        Assert.True(glass.GetComponent<Rigidbody>().isKinematic);
        Assert.False(glass.m_FirstObject.activeSelf);
        Assert.True(glass.m_SecondObject.activeSelf);
        Play.Wait(3f);
        // Unity's == counts a destroyed object as null, so this checks that the glass is gone 3 s
        // after impact.
        Assert.True(glass == null);
    }

    [Fact]
    public void FullMeterWinsScoresAndUnlocksA2()
    {
        Story.PlayA1();
        // Win throws up to eight times, until the state is gsPlayWin.
        Story.Win();
        Assert.True(Play.Active("m_GameWinPanel"));
        Assert.True(Play.Active("m_Star3"));
        int score = PlayerPrefs.GetInt("LevelPointA1", 0);
        Assert.Equal(score.ToString("n0"), Play.Text("m_TextScore"));
        Assert.True(score > 10000);
        // A1's win unlocks A2 by saving LevelActA2 as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelActA2", 0));
        Assert.True(Play.Get<Animator>("m_Bowo").GetBool("WakeUp"));
        // Ending from the win panel goes back to the level select, where the new lock state and
        // score are shown.
        Play.Do("call m_GameController ButtonGameWinEnd true");
        Assert.False(Play.Active("LevelA2Lock"));
        Assert.Equal(score.ToString("n0"), Play.Text("LevelA1Score"));
        Play.NoErrors();
    }

    [Fact]
    public void RunningOutOfTimeLosesAndKeepsABetterScore()
    {
        Story.PlayA1();
        Story.Throw();
        int points = int.Parse(Play.Text("m_Point"));
        // Two speed-ups, then 0.1 s of frames, are enough to run the 2:00 clock down to 0:00.
        Play.Do("call m_GameController ButtonTimeSpeedUp");
        Play.Do("call m_GameController ButtonTimeSpeedUp");
        Play.Wait(0.1f);
        Assert.True(Play.Active("m_GameLoosePanel"));
        Assert.Equal("lose_A1", Play.Get<Image>("m_LooseImage").sprite.name);
        Assert.Equal("0:00", Play.Text("m_Timer"));
        // No LevelPointA1 was saved before, so the one throw's points beat the default of 0 and
        // are kept.
        Assert.Equal(points, PlayerPrefs.GetInt("LevelPointA1", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelActA2", 0));
        Play.NoErrors();
    }

    [Fact]
    public void WeaponBagHidesShowsAndSelects()
    {
        Story.PlayA1();
        RectTransform bomb = (RectTransform)Play.Find("WeaponIcon_Bomb").transform;
        float shown = bomb.anchoredPosition.y;
        // The first ChangeWeapon hides the bag and moves the bomb icon to y = 55. The second
        // brings it back to where it started, checked to 3 decimals.
        Play.Do("call m_GameController ChangeWeapon");
        Play.Wait(1f);
        Assert.Equal(55f, bomb.anchoredPosition.y);
        Play.Do("call m_GameController ChangeWeapon");
        Play.Wait(1f);
        Assert.Equal(shown, bomb.anchoredPosition.y, 3);
        Play.Do("call m_GameController SelectWeapon WeaponIcon_Bomb");
        Play.Wait(1f);
        Assert.Equal("Icon_Bomb", Play.Get<Image>("m_WeaponIcon").sprite.name);
        // Selecting the bomb shows its icon and its count of 3, and the held weapon gets the blast
        // effect.
        Assert.Equal("3", Play.Text("m_WeaponCount"));
        Assert.Equal(WeaponScript.WeaponOnTouchEffect.wteBlast, Story.Held().m_TouchEffect);
        Play.NoErrors();
    }
}
