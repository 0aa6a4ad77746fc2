/*
 * Drives the menu's scene switch and its developer tools. A switch fades a full-screen cover in,
 * blocks input, loads the next scene and fades the cover out again. The tools rewrite saved level
 * states and flags and queue notifications under fixed ids.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void LoadSceneFadesInBlocksClicksLoadsThenFadesOut()
    {
        Reached(1);
        StartGame();
        Image cover = Get<Image>("SceneController");
        Session.Click("EditorButton");
        Session.Wait(0.25f);
        Assert.InRange(cover.color.a, 0.3f, 0.7f);
        // Midway through the fade-in the cover catches the click, so Click reports that it never
        // reached ScoreButton.
        Assert.False(Session.Click("ScoreButton"));

        Session.Wait(0.5f);
        Assert.Equal(1, Host.activeSceneIndex);
        Assert.NotNull(Object.FindObjectOfType<LevelEditManager>());
        Session.Wait(0.75f);
        // After 1.5 s in all, the cover is fully clear and no longer a raycast target, so clicks
        // get through again.
        Assert.Equal(0f, cover.color.a);
        Assert.False(cover.raycastTarget);
    }

    [Fact]
    public void ToolsResetOrUnlockProgressAndScheduleTestNotifications()
    {
        Reached(2);
        DataManager.SaveLevelState(1, LevelState.PERFECT);
        StartGame();
        Session.Click("UnlockAllButton");
        Assert.Equal(LevelState.UNLOCKED, DataManager.LoadLevelState(5));
        Session.Click("ResetButton");
        Assert.Equal(LevelState.LOCKED, DataManager.LoadLevelState(2));
        Assert.False(DataManager.LoadBool(GameDataID.Tutorial_Gameplay));

        Session.Click("TestNotification1Button");
        Session.Click("TestNotification2Button");
        Session.Wait(1.1f);
        // The first test notification repeats at the same 10 s as its delay, while only the delay
        // of the second is checked.
        Assert.Equal(10, LocalNotification.pending[21879697].delay);
        Assert.Equal(10, LocalNotification.pending[21879697].repeat);
        Assert.Equal(15, LocalNotification.pending[34927158].delay);
    }
}
