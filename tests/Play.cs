using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as a player would, through the example's commands.</summary>
static class Play
{
    public static void Do(string command) { Program.Run(command.Split(' ')); }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    public static GameObject Find(string name)
    {
        GameObject go = Engine.Find(name);
        Assert.True(go != null, "no object named " + name);
        return go;
    }

    public static bool Active(string name) { return Find(name).activeInHierarchy; }

    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    /// <summary>The script threw nothing while the frames ran.</summary>
    public static void NoErrors() { Assert.Empty(Engine.Errors); }
}

/// <summary>The steps a player takes to reach a story round.</summary>
static class Story
{
    /// <summary>From a fresh main menu (with the given saved preferences) to the level select.</summary>
    public static void ToLevelSelect(params (string, int)[] prefs)
    {
        Scenes.Start();
        foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.LoadScene("MainScreen");
        Play.Wait(0.1f);
        Play.Do("call MainMenuController GoPlay");
        Play.Wait(1f);
    }

    /// <summary>Picks the level and skips its intro.</summary>
    public static void StartLevel(string level)
    {
        Play.Do("call m_LevelSelectorController GameModeSelectButton 1");
        Play.Do("call m_LevelSelectorController EnvironmentSelectButton A");
        Play.Do("call m_LevelSelectorController LevelSelectButton " + level);
        Play.Wait(1f);
        Play.Do("call MainGameController SkipIntroAnimation");
        Play.Wait(0.2f);
        if (level == "A:1") Play.Do("call MainGameController SkipIntroAnimation");
        Play.Wait(0.5f);
    }

    /// <summary>Level A1 in play, its tutorial done before.</summary>
    public static void PlayA1()
    {
        ToLevelSelect(("Tut1", 1));
        StartLevel("A:1");
        Play.Wait(1.5f);
    }

    /// <summary>A flick on the sensor, up by dy pixels in 0.1 s, then time for the throw and the next grab.</summary>
    public static void Throw(float dx = 0f, float dy = 113f)
    {
        Play.Do("down m_FlickSensor 640 200");
        Play.Wait(0.1f);
        Play.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "up m_FlickSensor {0} {1}", 640f + dx, 200f + dy));
        Play.Wait(1.5f);
    }

    /// <summary>Throws until the meter is full, then waits for the win panel.</summary>
    public static void Win()
    {
        for (int i = 0; i < 8 && Game.m_GameState != GameController.GameState.gsPlayWin; i++) Throw();
        Assert.Equal(GameController.GameState.gsPlayWin, Game.m_GameState);
        Play.Wait(5f);
    }

    /// <summary>Runs the frames until no more than that many seconds are left on the clock.</summary>
    public static void WaitUntilLeft(float seconds)
    {
        while (Game.__TimeInSeconds > seconds) Engine.Step();
    }

    public static GameController Game { get { return GlobalGameVariables.m_GameController; } }

    /// <summary>The weapon in the hand, or null.</summary>
    public static WeaponScript Held()
    {
        Transform grab = Play.Find("m_LHandGrabPoint").transform;
        return grab.childCount == 0 ? null : grab.GetChild(grab.childCount - 1).GetComponent<WeaponScript>();
    }
}

/// <summary>The steps a player takes in challenge mode.</summary>
static class Challenge
{
    /// <summary>Challenge mode, unlocked, started from the level select.</summary>
    public static void Start()
    {
        Story.ToLevelSelect(("LevelActB1", 1));
        Play.Do("call m_LevelSelectorController GameModeSelectButton 2");
        Play.Wait(1f);
    }

    public static bool Live(GameObject mouse)
    {
        return (mouse.CompareTag("LMouse") || mouse.CompareTag("BMouse")) && mouse.activeInHierarchy && !mouse.GetComponent<Animator>().GetBool("Mati");
    }

    /// <summary>Drags the shot pad so that the pointer lands on the screen point.</summary>
    public static void Aim(Vector3 target)
    {
        Vector3 pointer = Play.Find("m_ShotPointer").transform.position;
        Play.Do("down m_VirtualJoystick 640 360");
        Play.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag m_VirtualJoystick {0} {1}", 640f + (target.x - pointer.x) / 2f, 360f + (target.y - pointer.y) / 2f));
        Engine.Step();
        Play.Do("up m_VirtualJoystick 0 0");
    }

    /// <summary>Aims at the mouse as the player sees it and fires.</summary>
    public static void Shoot(GameObject mouse)
    {
        Aim(Camera.main.WorldToScreenPoint(mouse.transform.position));
        Play.Do("call m_GameController WeaponShotButton");
        Play.Wait(0.2f);
    }

    /// <summary>Shoots every live mouse as it comes until the win.</summary>
    public static void KillAll()
    {
        for (int i = 0; i < 3000 && Story.Game.m_GameState != GameController.GameState.gsPlayWin; i++)
        {
            GameObject mouse = null;
            foreach (GameObject go in Engine.Objects)
                if (Live(go)) { mouse = go; break; }
            if (mouse != null) Shoot(mouse);
            else Engine.Step();
        }
        Assert.Equal(GameController.GameState.gsPlayWin, Story.Game.m_GameState);
    }
}
