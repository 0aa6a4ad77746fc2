/*
 * Checks that a saved level rating sets the medal counters and what the score panel shows:
 * progress text, progress bar and score. A later save is picked up the next time ScoreButton opens
 * the panel. Each close is wrapped in half-second waits before the panel is opened again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void SavedRatingMovesMedalCountsAndProgressText()
    {
        Reached(1);
        DataManager.SaveLevelState(1, LevelState.PERFECT);
        StartGame();
        // A PERFECT level counts as one good and one perfect medal, so the score text reads 2.
        // Saving INCREDIBLE over it adds one more medal, giving 3.
        Assert.Equal(1, DataManager.numGoodMedal);
        Assert.Equal(1, DataManager.numPerfectMedal);
        Assert.Equal(0, DataManager.numIncredibleMedal);

        Session.Click("ScoreButton");
        Assert.Equal("Game Progress: 13%", Get<Text>("ProgressText").text);
        Assert.Equal("2", Get<Text>("ScoreText").text);

        DataManager.SaveLevelState(1, LevelState.INCREDIBLE);
        Session.Wait(0.5f);
        Session.Click("CloseScoreButton");
        Session.Wait(0.5f);
        Session.Click("ScoreButton");
        Assert.Equal("Game Progress: 20%", Get<Text>("ProgressText").text);
        Assert.Equal(0.2f, Get<Image>("ProgressBar").fillAmount, 3);
        Assert.Equal("3", Get<Text>("ScoreText").text);

        // A lower state saved over a rating takes its medals back.
        Session.Wait(0.5f);
        Session.Click("CloseScoreButton");
        Session.Wait(0.5f);
        Session.Click("UnlockAllButton");
        Assert.Equal(0, DataManager.numGoodMedal + DataManager.numPerfectMedal + DataManager.numIncredibleMedal);
    }
}
