// Stand-in for the Google Mobile Ads plug-in, written for this project. There is no ad network
// here: no ad loads (a load raises OnAdFailedToLoad), so the game takes its "not ready" paths.
// Only a test may set AdRequest.testFill, which makes the next loads fill; a shown ad then
// raises its events in order. Every request and show is logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        /// <summary>Set by tests only: loads fill while this is true.</summary>
        public static bool testFill;

        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public readonly int width, height;
        AdSize(int width, int height) { this.width = width; this.height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class Reward : EventArgs { public string Type; public double Amount; }

    public class BannerView
    {
        readonly string adUnitId;
        public bool isLoaded, isShowing;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Debug.Log("[Ads] banner " + adUnitId + " " + adSize.width + "x" + adSize.height + " at " + position);
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] banner load " + adUnitId + (AdRequest.testFill ? ": filled" : ": no fill"));
            isLoaded = AdRequest.testFill;
            if (!isLoaded && OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }
        public void Show() { isShowing = true; Debug.Log("[Ads] banner show"); }
        public void Hide() { isShowing = false; Debug.Log("[Ads] banner hide"); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] interstitial load " + adUnitId + (AdRequest.testFill ? ": filled" : ": no fill"));
            loaded = AdRequest.testFill;
            if (loaded) { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); }
            else if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[Ads] interstitial show " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        bool loaded;
        string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Debug.Log("[Ads] rewarded video load " + adUnitId + (AdRequest.testFill ? ": filled" : ": no fill"));
            loaded = AdRequest.testFill;
            if (loaded) { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); }
            else if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[Ads] rewarded video show " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
