/*
 * Checks the level carousel's paging rules. A drag either snaps back or moves the focus one page.
 * It can't move onto a locked level or past the intro page at index 0. The parallax layers and the
 * recycled level roots follow the focus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarouselTests : GameTest
{
    [Fact]
    public void ShortSlowDragSnapsBackAndLockedLevelOrIntroPageStopsIt()
    {
        Reached(1);
        StartGame();
        Assert.Equal(1, Focus);

        // A short drag through Session.Run leaves focus on level 1, and its goal box returns to x
        // 4.5.
        Session.Run("drag 4 0 3 0 1");
        Assert.Equal(1, Focus);
        Assert.Equal(4.5f, InView<GoalBox>().Single().transform.position.x, 2);

        // Only level 1 is reached, so a long drag toward level 2 is refused and the cover image
        // stays at x 16.
        Session.Drag(4, 0, -2, 0);
        Assert.Equal(1, Focus);
        CoverImageScript cover = Host.AllObjects().Select(g => g.GetComponent<CoverImageScript>()).Single(c => c != null);
        Assert.Equal(16f, cover.transform.position.x, 2);

        // Dragging the other way reaches index 0, the intro page. There the custom canvas sits at
        // x 0, with the first-level root active and the last-level root inactive.
        Session.Drag(-2, 0, 4, 0);
        Assert.Equal(0, Focus);
        Assert.Equal(0f, CustomLevelCanvas.instance.transform.position.x, 2);
        Assert.True(CustomLevelCanvas.instance.firstLevelRoot.activeInHierarchy);
        Assert.False(CustomLevelCanvas.instance.lastLevelRoot.activeSelf);

        // A further drag past the intro page changes nothing.
        Session.Drag(-2, 0, 4, 0);
        Assert.Equal(0, Focus);
    }

    [Fact]
    public void QuickOrLongDragsMoveOnWhileRootsWrapToTheFinalPage()
    {
        Reached(5);
        DataManager.SaveLevelState(5, LevelState.GOOD);
        // Latest level 3 makes the game open on level 3, so one drag lands on 4.
        DataManager.SetLastestLevel(3);
        StartGame();
        Transform mountains = Session.Find("Mountains_A").transform;
        float before = mountains.position.x;

        Session.Drag(2, 0, 1, 0);
        Assert.Equal(4, Focus);
        // One page step is expected to shift the Mountains_A layer left by 18 × 0.3 = 5.4 units.
        Assert.Equal(before - 18 * 0.3f, mountains.position.x, 2);

        Session.Run("drag 6 0 1 0 1");
        Assert.Equal(5, Focus);
        // With focus on 5, the recycled roots hold levels 4, 5 and 6.
        Assert.Equal(new[] { 4, 5, 6 }, LevelTransition.instance.rootLevels.Select(r => r.levelContain).OrderBy(l => l));

        // Level 5 saved GOOD lets the carousel reach 6, the final page, where the last-level root
        // shows and the canvas sits at x 0.
        Session.Drag(2, 0, 1, 0);
        Assert.Equal(6, Focus);
        Assert.True(CustomLevelCanvas.instance.lastLevelRoot.activeInHierarchy);
        Assert.Equal(0f, CustomLevelCanvas.instance.transform.position.x, 2);
    }
}
