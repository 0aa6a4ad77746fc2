/*
 * Checks how a win is rated and saved. The best rating is kept across shots, and the next level
 * unlocks. The goal box sprite and the win text show the result, and collecting every star makes a
 * shot INCREDIBLE.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GoalTests : GameTest
{
    /// <summary>
    /// Takes the first goal box within eight units of the camera's centre; on level 1 it's level
    /// 1's box.
    /// </summary>
    static GoalBox Box() { return InView<GoalBox>()[0]; }
    /// <summary>
    /// The box sprite name stands for the rating shown, e.g. "box_perfect".
    /// </summary>
    static string BoxSprite() { return Box().boxTranform.GetComponent<SpriteRenderer>().sprite.name; }

    [Fact]
    public void GoalSavesTheBestRatingUnlocksAndShowsIt()
    {
        Reached(1);
        StartGame();

        // A clean shot into the box rates PERFECT and unlocks level 2, and the next-level panel
        // slides in to x 0.
        Session.Drag(-4, 1, -5.1f, -0.1f, 2.5f);
        Assert.Equal(LevelState.PERFECT, DataManager.LoadLevelState(1));
        Assert.Equal(LevelState.UNLOCKED, DataManager.LoadLevelState(2));
        Assert.Equal("box_perfect", BoxSprite());
        Assert.Equal("PERFECT", Get<Text>("WinText").text);
        Assert.Equal(0f, ((RectTransform)Session.Find("NextLevelStatusPanel").transform).anchoredPosition.x, 2);

        // A touch of the box rates GOOD, and the saved PERFECT stays.
        Session.Drag(-4, 1, -4.9f, -0.3f, 2.5f);
        Assert.Equal("GOOD", Get<Text>("WinText").text);
        Assert.Equal(LevelState.PERFECT, DataManager.LoadLevelState(1));
        Assert.Equal("box_perfect", BoxSprite());

        // Clicking the slid-in panel moves focus to level 2 within a second.
        Session.Click("NextLevelStatusPanel");
        Session.Wait(1);
        Assert.Equal(2, Focus);
    }

    [Fact]
    public void EveryStarMakesIncredibleAndANewShotResetsThem()
    {
        Reached(2);
        // Saving level 2 GOOD opens the game on level 2, whose two stars are both in view.
        DataManager.SaveLevelState(2, LevelState.GOOD);
        StartGame();
        IncrediblePoint[] stars = InView<IncrediblePoint>().ToArray();
        Assert.Equal(2, stars.Length);

        // This shot passes both stars, so the level saves INCREDIBLE instead of PERFECT.
        Session.Drag(-4, 1, -5.1f, -0.1f, 2.5f);
        Assert.Equal(LevelState.INCREDIBLE, DataManager.LoadLevelState(2));
        Assert.Equal("INCREDIBLE", Get<Text>("WinText").text);
        Assert.True(stars[0].IsCollected() && stars[1].IsCollected());

        // Pressing at the slingshot to aim again clears the stars collected by the last shot. The
        // release afterwards ends the aim.
        Session.Mouse(-4, 1, true);
        Assert.False(stars[0].IsCollected() || stars[1].IsCollected());
        Session.Mouse(-4, 1, false);
    }
}
