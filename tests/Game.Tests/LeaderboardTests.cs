/*
 * Checks the score-panel leaderboard button. With sign-in allowed, it reports the medal total and
 * opens the board. When sign-in is refused at start, it reports nothing.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
    [Fact]
    public void SignedInTheButtonReportsTheMedalTotalAndShowsTheBoard()
    {
        // Sign-in is allowed before start, so the player is authenticated by the time the game has
        // loaded.
        Social.allowSignIn = true;
        Reached(2);
        DataManager.SaveLevelState(1, LevelState.INCREDIBLE);
        StartGame();
        Assert.True(Social.localUser.authenticated);
        Session.Click("ScoreButton");
        Session.Wait(0.5f);
        Session.Click("LeaderboardButton");
        // The expected total of 3 comes from level 1 saved INCREDIBLE, with level 2 only unlocked.
        Assert.Equal(new[] { GPGSIds.leaderboard_most_ridiculous_players + ": 3" }, Social.reported);
        Assert.Equal(1, Social.leaderboardShown);
    }

    [Fact]
    public void RefusedNothingIsReported()
    {
        Reached(2);
        DataManager.SaveLevelState(1, LevelState.INCREDIBLE);
        StartGame();
        // Sign-in is left disallowed by the base setup, so start logs a refusal and the later
        // click reports nothing.
        Assert.Contains("[Social] sign-in refused", log);
        Session.Click("ScoreButton");
        Session.Wait(0.5f);
        Session.Click("LeaderboardButton");
        Assert.Empty(Social.reported);
    }
}
