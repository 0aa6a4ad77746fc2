/*
 * Checks the Escape key and the rate prompt. Escape closes the topmost window, or, with nothing
 * open, asks whether to exit and pauses the slingshot until the answer. The rate prompt appears
 * once, on arriving at its level, and its OK opens the store page.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : GameTest
{
    [Fact]
    public void EscapeClosesTheTopWindowOrAsksToExit()
    {
        Reached(1);
        StartGame();
        Session.Click("ScoreButton");
        Session.Wait(0.5f);
        // The first Escape closes only the open score panel and doesn't yet ask to exit.
        Session.Key(KeyCode.Escape);
        Session.Wait(0.5f);
        Assert.Null(Session.Find("ScorePanel"));

        Session.Key(KeyCode.Escape);
        Session.Wait(0.5f);
        Assert.Equal("Are you sure you want to exit game?", Get<Text>("ConfirmText").text);
        Assert.False(SlingshotControl.instance.enabled);
        // Cancel closes the confirm, turns the slingshot back on and doesn't request a quit.
        Session.Click("CancelButton");
        Session.Wait(0.5f);
        Assert.Null(Session.Find("ConfirmPanel"));
        Assert.True(SlingshotControl.instance.enabled);
        Assert.False(Host.quitRequested);

        Session.Key(KeyCode.Escape);
        Session.Wait(0.5f);
        // OK on the exit confirm sets Host.quitRequested.
        Session.Click("OKButton");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void RatePromptShowsOnceAtItsLevelAndOpensTheStore()
    {
        // Passing false leaves the rate prompt pending, and latest level 2 starts the game on
        // level 2, where no prompt shows.
        Reached(3, false);
        DataManager.SetLastestLevel(2);
        StartGame();
        Assert.Null(Session.Find("ConfirmPanel"));

        Session.Drag(2, 0, 1, 0);
        Assert.Equal(3, Focus);
        Assert.StartsWith("Like this game?", Get<Text>("ConfirmText").text);
        Session.Click("OKButton");
        // The store link is built from Application.identifier and is recorded as an OpenURL
        // request.
        Assert.Contains("OpenURL market://details?id=" + Application.identifier, Application.requests);

        Session.Wait(0.5f);
        // Leaving level 3 and coming back must not ask again, so the prompt is shown only once.
        Session.Drag(1, 0, 2, 0);
        Session.Drag(2, 0, 1, 0);
        Assert.Equal(3, Focus);
        Assert.Null(Session.Find("ConfirmPanel"));
    }
}
