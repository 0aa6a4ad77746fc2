/*
 * Checks that the score badge appears and animates only after the first win, that opening the
 * score panel shows a leaderboard badge, and that clicking the leaderboard button removes both
 * badges for good.
 */
using UnityEngine;
using Xunit;

public class BadgeTests : GameTest
{
    [Fact]
    public void BadgesPulseAfterTheFirstWinUntilTheirButtonIsClicked()
    {
        Reached(1);
        StartGame();
        Assert.Null(Session.Find("ScoreBadge"));
        Session.Drag(-4, 1, -5.1f, -0.1f, 2.5f);
        Transform badge = Session.Find("ScoreBadge").transform;
        // The scale is sampled twice, 0.2 s apart, so a difference shows that the badge pulses
        // rather than sitting still.
        float size = badge.localScale.x;
        Session.Wait(0.2f);
        Assert.NotEqual(size, badge.localScale.x);

        Session.Click("ScoreButton");
        Session.Wait(0.5f);
        Assert.NotNull(Session.Find("LeaderboardBadge"));
        Session.Click("LeaderboardButton");
        Assert.Null(Session.Find("LeaderboardBadge"));
        Assert.Null(Session.Find("ScoreBadge"));

        // A fresh start and another win must not bring the badge back, so its cleared state
        // outlives the game session.
        StartGame();
        Session.Drag(-4, 1, -5.1f, -0.1f, 2.5f);
        Assert.Null(Session.Find("ScoreBadge"));
    }
}
