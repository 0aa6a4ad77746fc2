using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from clean saved data in a folder of its own, with the level
/// data copied beside the test binaries, and can read what was logged.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> log = new List<string>();
    readonly Application.LogCallback listener;

    protected GameTest()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        string data = Path.Combine(AppContext.BaseDirectory, "persistent", GetType().Name);
        if (Directory.Exists(data)) Directory.Delete(data, true);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        Host.Reset();
        Screen.SetResolution(1920, 1080, false);
        LocalNotification.pending.Clear();
        PlayerPrefs.DeleteAll();
        GoogleMobileAds.Api.AdRequest.testFill = false;
        Social.allowSignIn = false;
        listener = (text, stack, type) => log.Add(text);
        Application.logMessageReceived += listener;
    }

    /// <summary>Saved data of a player who has read the tutorial and reached this level.</summary>
    protected static void Reached(int level, bool rateShown = true)
    {
        DataManager.SaveBool(GameDataID.Tutorial_Gameplay, true);
        DataHelper.SaveBool(GameDataID.RateGame, rateShown);
        for (int i = 1; i <= level; i++) DataManager.SaveLevelState(i, LevelState.UNLOCKED);
        DataManager.SetLastestLevel(level);
    }

    /// <summary>Starts the game and waits for the loading screen to go.</summary>
    protected static void StartGame()
    {
        Session.Start();
        Session.Wait(2);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return Session.Find(name).GetComponent<T>();
    }

    /// <summary>The live components of this type that sit in the camera's view.</summary>
    protected static List<T> InView<T>() where T : Component
    {
        return Host.AllObjects().Select(g => g.GetComponent<T>())
            .Where(c => c != null && Mathf.Abs(c.transform.position.x) < 8).ToList();
    }

    protected static GameObject Ball { get { return Host.AllObjects(true).Single(g => g.name == "Ball"); } }

    protected static void Near(Vector2 expected, Vector2 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector2.Distance(expected, actual) <= tolerance, "Expected " + expected + ", got " + actual);
    }

    protected static int Focus { get { return LevelTransition.instance.GetCurrentLevelIndex(); } }

    public void Dispose()
    {
        Application.logMessageReceived -= listener;
    }
}
