using System;
using System.Collections.Generic;
using System.IO;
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
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(AppContext.BaseDirectory, "persistent", GetType().Name));
        Host.Reset();
        PlayerPrefs.DeleteAll();
        GoogleMobileAds.Api.AdRequest.testFill = false;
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

    public void Dispose()
    {
        Application.logMessageReceived -= listener;
    }
}
