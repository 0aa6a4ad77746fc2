/*
 * Checks ad behaviour by counting "[Ads] ... show" lines in the captured log while wins, idle time
 * and button clicks drive the game. AdRequest.testFill decides whether ad requests fill. The base
 * constructor resets it to false, so each test that wants ads sets it to true before StartGame.
 * Saved progress from Reached and DataManager picks the level in view, which decides whether the
 * support, watch or suggest-unlock controls apply.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Calls Host.Frame(1) once per requested second, so Pass(30) makes thirty calls; the cooldown
    /// steps below are counted in these units.
    /// </summary>
    static void Pass(int seconds) { for (int i = 0; i < seconds; i++) Host.Frame(1); }
    /// <summary>
    /// The same drag that GoalTests shows winning level 1 with a PERFECT rating, so each call here
    /// is one win.
    /// </summary>
    static void Win() { Session.Drag(-4, 1, -5.1f, -0.1f, 2.5f); }
    /// <summary>
    /// Counts log lines that begin with "[Ads] " plus the ad name plus " show", so the name must
    /// match the logged text exactly, e.g. "interstitial" or "rewarded video".
    /// </summary>
    int Shown(string ad) { return log.FindAll(l => l.StartsWith("[Ads] " + ad + " show")).Count; }

    [Fact]
    public void WinsPastTheCooldownShowAnInterstitialAndTheCooldownGrowsToItsMaximum()
    {
        AdRequest.testFill = true;
        Reached(1);
        StartGame();
        // At the base 1920x1080 resolution no banner exists; LevelSelectTests sees one at
        // 1024x768.
        Assert.Null(AdsManager.instance.bannerView);
        Win();
        Assert.Equal(0, Shown("interstitial"));

        // After 30 s a win shows one interstitial, and an immediate second win shows none, so the
        // cooldown restarts on each showing.
        Pass(30);
        Win();
        Assert.Equal(1, Shown("interstitial"));
        Win();
        Assert.Equal(1, Shown("interstitial"));

        // 30 s more makes 60, the maximum, and it stays there.
        Pass(60);
        Win();
        Assert.Equal(2, Shown("interstitial"));
        Pass(60);
        Win();
        Assert.Equal(3, Shown("interstitial"));
    }

    [Fact]
    public void SupportShowsARewardedVideoElseAnInterstitial()
    {
        AdRequest.testFill = true;
        Reached(5);
        DataManager.SaveLevelState(5, LevelState.GOOD);
        DataManager.SetLastestLevel(6);
        StartGame();
        // Fill goes off only after start, and the clicks that follow expect one rewarded video,
        // then one interstitial, then a "not ready" log.
        AdRequest.testFill = false;

        Session.Click("SupportButton");
        Assert.Equal(1, Shown("rewarded video"));
        Session.Click("SupportButton");
        Assert.Equal(1, Shown("rewarded video"));
        Assert.Equal(1, Shown("interstitial"));
        Session.Click("SupportButton");
        Assert.Contains("Interstitial is not ready yet", log);
    }

    [Fact]
    public void WatchWithNoVideoOffersTryAgain()
    {
        Reached(1);
        StartGame();
        Assert.Null(Session.Find("SuggestUnlock"));
        // The unlock suggestion appears only after 20 s of play on a level whose next level is
        // still locked.
        Pass(20);
        Assert.NotNull(Session.Find("SuggestUnlock"));

        Session.Click("WatchAdsButton");
        Session.Wait(0.5f);
        // With no fill the watch button ends in a "Can't load ads" confirm. Cancelling it keeps
        // the slingshot disabled at first and leaves level 2 locked.
        Assert.StartsWith("Can't load ads", Get<Text>("ConfirmText").text);
        Session.Click("CancelButton");
        Assert.False(SlingshotControl.instance.enabled);
        Session.Wait(0.5f);
        Assert.Equal(LevelState.LOCKED, DataManager.LoadLevelState(2));
    }

    [Fact]
    public void AWatchedVideoUnlocksTheNextLevelAndHoldsTheNextInterstitialBack()
    {
        AdRequest.testFill = true;
        Reached(1);
        StartGame();
        // Pass(31) is past the 30 s cooldown, yet the win after the watched video shows no
        // interstitial.
        Pass(31);
        Session.Click("WatchAdsButton");
        Assert.Equal(1, Shown("rewarded video"));
        Assert.Equal(LevelState.UNLOCKED, DataManager.LoadLevelState(2));
        Assert.Null(Session.Find("SuggestUnlock"));

        Win();
        Assert.Equal(0, Shown("interstitial"));
    }
}
