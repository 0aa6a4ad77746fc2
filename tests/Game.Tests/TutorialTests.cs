/*
 * Follows the first-run tutorial and a later replay. On first start the tutorial button animates
 * over a focus backdrop, and the touch area and level select stay hidden. The pages step back and
 * forth, and skip becomes usable only on the last page. Skipping saves the tutorial flag and
 * reveals level select with a hint. On later starts the flag removes the animation and backdrop,
 * skip works at once and no hint shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void FirstRunWaitsForTheTutorialThenShowsLevelSelectOnce()
    {
        StartGame();
        Assert.True(Get<Animator>("TutorialButton").enabled);
        Assert.NotNull(Session.Find("FocusBG"));
        Assert.Null(Session.Find("TouchArea"));
        Assert.Null(Session.Find("LevelSelectButton"));

        Session.Click("TutorialButton");
        Session.Wait(0.5f);
        Assert.Null(Session.Find("FocusBG"));
        Button skip = Get<Button>("SkipTutorialButton");
        Assert.False(skip.interactable);
        Assert.Null(Session.Find("PreviousTutorialButton"));
        Session.Click("NextTutorialButton");
        // On the second page the knob sits on its focus marker.
        Near(Session.Find("TutorialKnob", 1).transform.position, Session.Find("TutorialKnobFocus").transform.position);
        Session.Click("PreviousTutorialButton");
        Assert.NotNull(Session.Find("TutorialPage1"));
        Session.Click("NextTutorialButton");
        Session.Click("NextTutorialButton");
        Assert.True(skip.interactable);
        Assert.Null(Session.Find("NextTutorialButton"));

        Session.Click("SkipTutorialButton");
        Session.Wait(0.5f);
        Assert.NotNull(Session.Find("LevelSelectButton"));
        Assert.NotNull(Session.Find("LevelSelectHint"));
        Assert.NotNull(Session.Find("TouchArea"));
        Assert.True(DataManager.LoadBool(GameDataID.Tutorial_Gameplay));

        StartGame();
        Assert.False(Get<Animator>("TutorialButton").enabled);
        Assert.Null(Session.Find("FocusBG"));
        Assert.NotNull(Session.Find("TouchArea"));
        Session.Click("TutorialButton");
        Session.Wait(0.5f);
        Assert.True(Get<Button>("SkipTutorialButton").interactable);
        Session.Click("SkipTutorialButton");
        Session.Wait(0.5f);
        Assert.Null(Session.Find("LevelSelectHint"));
    }
}
