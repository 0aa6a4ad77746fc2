/*
 * Checks the level-select window. It opens on the page holding the focused level and styles each
 * button by saved state. Page buttons and knobs track the page, and a level button flashes the
 * screen and jumps there. The window also pauses carousel sliding, the slingshot and the banner
 * until it closes. Pages get smaller at a 1024x768 resolution.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
    /// <summary>
    /// Reads every child of rootLevelButtons in hierarchy order, inactive ones included, so indexes
    /// stay the same across pages.
    /// </summary>
    static LevelButton[] Buttons() { return Object.FindObjectOfType<LevelSelectManager>().rootLevelButtons.Cast<Transform>().Select(t => t.GetComponent<LevelButton>()).ToArray(); }
    /// <summary>
    /// The button sprite name stands for the style, such as "level_locked".
    /// </summary>
    static string Style(LevelButton b) { return b.t_button.image.sprite.name; }

    [Fact]
    public void WindowShowsTheFocusPageAndALevelButtonJumpsThere()
    {
        Reached(4);
        DataManager.SaveLevelState(1, LevelState.GOOD);
        DataManager.SaveLevelState(2, LevelState.INCREDIBLE);
        DataManager.SaveLevelState(3, LevelState.PERFECT);
        DataManager.SetLastestLevel(2);
        StartGame();

        Session.Click("LevelSelectButton");
        Session.Wait(0.5f);
        GameObject panel = Session.Find("LevelSelectPanel");
        Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(Vector3.one, panel.transform.localScale);
        Assert.False(LevelTransition.instance.enabled);
        LevelButton[] buttons = Buttons();
        // The first page starts with the intro page's home button, followed by levels 1 to 3 in
        // their saved styles.
        Assert.Equal(new[] { "level_home", "level_good", "level_incredible", "level_perfect" }, buttons.Select(Style));
        // Latest level 2 puts the focus marker on the button for level 2.
        Near(buttons[2].transform.position, Session.Find("FocusLevel").transform.position);

        Session.Click("NextPageButton");
        // Only three buttons stay active on the second page: level 4 unlocked, then 5 and 6 locked
        // and not clickable.
        Assert.Equal(new[] { "level_normal", "level_locked", "level_locked" }, buttons.Where(b => b.gameObject.activeSelf).Select(Style));
        Assert.False(buttons[1].t_button.interactable);
        Assert.Null(Session.Find("FocusLevel"));
        // The focused knob matches knob 1, and the Next button is gone because this is the last
        // page.
        Near(Session.Find("PageKnob", 1).GetComponent<RectTransform>().anchoredPosition, Session.Find("PageKnobFocus").GetComponent<RectTransform>().anchoredPosition);
        Assert.Null(Session.Find("NextPageButton"));
        Session.Click("PreviousPageButton");

        Session.Click("LevelButton", 3);
        Session.Wait(0.1f);
        // After 0.1 s the flash is partly visible. One second later the focus is on level 3, the
        // flash is clear again and the window has closed.
        Assert.True(Get<Image>("FlashScreen").color.a > 0.3f);
        Session.Wait(1);
        Assert.Equal(3, Focus);
        Assert.Equal(0f, Get<Image>("FlashScreen").color.a);
        Assert.Null(Session.Find("LevelSelectPanel"));
    }

    [Fact]
    public void TwoColumnPagesStillHoldTheEndPage()
    {
        // The smaller screen gives smaller pages, and with focus on level 6 the window opens on
        // the page of knob 3.
        Screen.SetResolution(1024, 768, false);
        Reached(5);
        DataManager.SaveLevelState(5, LevelState.GOOD);
        StartGame();
        Session.Drag(2, 0, 1, 0);
        Assert.Equal(6, Focus);

        Session.Click("LevelSelectButton");
        Session.Wait(0.5f);
        Near(Session.Find("PageKnob", 3).GetComponent<RectTransform>().anchoredPosition, Session.Find("PageKnobFocus").GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void ClosingBringsBackBannerSlingshotAndSliding()
    {
        Screen.SetResolution(1024, 768, false);
        Reached(1);
        StartGame();
        GoogleMobileAds.Api.BannerView banner = AdsManager.instance.bannerView;
        // At this resolution a banner is shown, and the window hides it while open.
        Assert.True(banner.isShowing);

        Session.Click("LevelSelectButton");
        Session.Wait(0.5f);
        Assert.False(banner.isShowing);
        // While the window is open, a press at the slingshot doesn't bring out the ball and a
        // carousel drag doesn't move focus.
        Session.Mouse(-4, 1, true);
        Session.Mouse(-4, 1, false);
        Assert.False(Ball.activeSelf);
        Session.Drag(-2, 0, 4, 0);
        Assert.Equal(1, Focus);

        Session.Click("CloseLevelSelectButton");
        Session.Wait(0.5f);
        // Closing the window restores the banner, the ball on a press, and sliding, so the same
        // drag now reaches the intro page.
        Assert.True(banner.isShowing);
        Session.Mouse(-4, 1, true);
        Assert.True(Ball.activeSelf);
        Session.Mouse(-4, 1, false);
        Session.Drag(-2, 0, 4, 0);
        Assert.Equal(0, Focus);
    }
}
