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
