/*
 * Plays challenge mode end to end through the Story, Play, Challenge and Engine helpers: each test
 * starts a run, sends commands to named objects, moves time on with Wait or Step, and asserts on
 * the texts, fill amounts and objects that follow. The cases run from a locked mode and the
 * opening level-1 wave, through aiming, shooting and quitting, to a loss once the mice eat the
 * food and a win that starts level 2 in place.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests
{
    [Fact]
    public void LockedChallengeModeStartsNothing()
    {
        Story.ToLevelSelect();
        // Mode 2 is still locked: a second later the mode selection is still up, and no challenge
        // controller, loading canvas or game controller has appeared.
        Play.Do("call m_LevelSelectorController GameModeSelectButton 2");
        Play.Wait(1f);
        Assert.True(Play.Active("m_CanvasSelectGameMode"));
        Assert.Null(Engine.Find("ChallengeModeAController"));
        Assert.False(Play.Active("m_LoadingCanvas") || Play.Active("m_GameController"));
    }

    [Fact]
    public void StartShowsTheLevelThenTenMiceComeOneOfThemLarge()
    {
        Challenge.Start();
        Assert.True(Play.Active("m_CMLevelInfoShowCanvas"));
        Assert.Equal("Level\n1", Play.Text("m_CMLevelInfoText"));
        Assert.Equal(1f, Play.Get<Image>("m_WakeupSlider").fillAmount);
        Assert.Equal("20", Play.Text("m_WeaponCount"));
        Assert.Equal("0/10", Play.Text("_ChallengeModeKilledMouseInfo"));
        Assert.True(Play.Active("m_ShotButton") && Play.Active("m_ShotPointer"));
        Assert.False(Play.Active("m_FlickSensor"));
        Play.Wait(1.7f);
        Assert.False(Play.Active("m_CMLevelInfoShowCanvas"));
        Assert.Equal("0:02", Play.Text("m_Timer"));
        Play.Wait(20f);
        // Twenty seconds on, the whole level-1 wave of ten is out: nine LMouse and one BMouse,
        // counting only active objects.
        Assert.Equal(9, Engine.Objects.Count(go => go.CompareTag("LMouse") && go.activeInHierarchy));
        Assert.Equal(1, Engine.Objects.Count(go => go.CompareTag("BMouse") && go.activeInHierarchy));
        Play.NoErrors();
    }

    [Fact]
    public void ShootingAimsWithThePadAndDamagesAndKillsMice()
    {
        Challenge.Start();
        Play.Do("down m_VirtualJoystick 640 360");
        Play.Do("drag m_VirtualJoystick 740 360");
        Engine.Step();
        Play.Do("up m_VirtualJoystick 740 360");
        // 200 px right of the 640 centre, which is twice the 100 px drag.
        Assert.Equal(840f, Play.Find("m_ShotPointer").transform.position.x, 1);
        // (840 − 640) / 640 × 60 = 18.75 degrees, so the hand's turn grows with the pointer's
        // offset and would reach 60 at the screen's edge.
        Assert.Equal((840f - 640f) / 640f * 60f, Play.Find("m_PlayerHand").transform.localEulerAngles.y, 1);
        Challenge.Aim(new Vector3(640f, 719f, 0f));
        Play.Do("call m_GameController WeaponShotButton");
        Play.Wait(0.2f);
        Assert.Equal("20", Play.Text("m_WeaponCount"));
        GameObject large = null;
        // Steps up to 900 frames until a live BMouse is out, then lets one more second pass before
        // taking the first live LMouse.
        for (int i = 0; i < 900 && large == null; i++)
        {
            Engine.Step();
            large = Engine.Objects.FirstOrDefault(go => Challenge.Live(go) && go.CompareTag("BMouse"));
        }
        Play.Wait(1f);
        GameObject small = Engine.Objects.First(go => Challenge.Live(go) && go.CompareTag("LMouse"));
        Challenge.Shoot(small);
        Assert.Equal("19", Play.Text("m_WeaponCount"));
        Assert.Equal("1/10", Play.Text("_ChallengeModeKilledMouseInfo"));
        Assert.Equal("25", Play.Text("m_Point"));
        Challenge.Shoot(large);
        // One hit leaves the BMouse at three quarters of its life and still alive, where one hit
        // was enough for the LMouse to count as a kill.
        Assert.Equal(0.75f, Play.Get<Image>("m_LifeSliderImage").fillAmount, 3);
        Assert.True(Challenge.Live(large));
        Play.Wait(2f);
        Assert.True(small == null);
        Play.NoErrors();
    }

    [Fact]
    public void QuittingMidWaveStopsTheMice()
    {
        Challenge.Start();
        Play.Wait(6f);
        Play.Do("call m_GameController ButtonGamePause");
        Play.Do("call m_GameController ButtonGameEnd true");
        // 6 + 20 s is past the 20 s a level-1 wave needs to come out, so any mouse still spawning
        // would show up here.
        Play.Wait(20f);
        Assert.DoesNotContain(Engine.Objects, go => go.CompareTag("LMouse") && go.activeInHierarchy);
        Assert.True(Play.Active("m_LevelSelectorController"));
    }

    [Fact]
    public void MiceEatTheFoodUntilTheLoss()
    {
        Challenge.Start();
        // At most 3000 frames, stopping early once the loss panel shows; by frame 900 the wake-up
        // fill must already have dropped.
        for (int i = 0; i < 3000 && !Play.Active("m_GameLoosePanel"); i++)
        {
            Engine.Step();
            if (i == 900) Assert.True(Play.Get<Image>("m_WakeupSlider").fillAmount < 1f);
        }
        Assert.True(Play.Active("m_GameLoosePanel"));
        Assert.Equal(0f, Play.Get<Image>("m_WakeupSlider").fillAmount, 3);
        Assert.Equal("lose_challenge", Play.Get<Image>("m_LooseImage").sprite.name);
        Play.NoErrors();
    }

    [Fact]
    public void KillingAllMiceWinsWithTheFoodBonusAndTheNextLevelStartsInPlace()
    {
        Challenge.Start();
        Challenge.KillAll();
        Play.Wait(2f);
        Assert.True(Play.Active("m_GameWinPanel"));
        int food = Mathf.RoundToInt(Engine.Find("Food_Cake") != null ? Play.Get<ChallengeModeFood>("Food_Cake")._CurrentFoodValue : Play.Get<ChallengeModeFood>("Food_Cheese")._CurrentFoodValue);
        // Final score = shown points + 20 per food unit left, both formatted n0 with group
        // separators, hence the commas stripped before parsing: 250 points and food 10 give "450".
        Assert.Equal((int.Parse(Play.Text("m_Point").Replace(",", "")) + food * 20).ToString("n0"), Play.Text("m_TextScore"));
        Play.Do("call m_GameController ButtonGameWinEnd true");
        Play.Wait(0.5f);
        Assert.Equal("Level\n2", Play.Text("m_CMLevelInfoText"));
        // Level 2 doubles level 1: 40 weapons and 20 mice.
        Assert.Equal("40", Play.Text("m_WeaponCount"));
        Assert.Equal("0/20", Play.Text("_ChallengeModeKilledMouseInfo"));
        Assert.Single(Engine.Objects, go => go.activeInHierarchy && go.GetComponent<WeaponIconScript>() != null);
        Play.NoErrors();
    }
}
