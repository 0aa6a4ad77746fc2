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

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;
        public bool isShowing;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Debug.Log("[Ads] banner " + adUnitId + " " + adSize.width + "x" + adSize.height + " at " + position);
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] banner load " + adUnitId + (AdRequest.testFill ? ": filled" : ": no fill"));
        }
        public void Show() { isShowing = true; Debug.Log("[Ads] banner show"); }
        public void Hide() { isShowing = false; Debug.Log("[Ads] banner hide"); }
    }

    /// <summary>What the interstitial and the rewarded video share: loading, and the start of a show.</summary>
    public class FullScreenAd
    {
        readonly string kind;
        protected string adUnitId;
        bool loaded;

        protected FullScreenAd(string kind) { this.kind = kind; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        protected void Load()
        {
            Debug.Log("[Ads] " + kind + " load " + adUnitId + (AdRequest.testFill ? ": filled" : ": no fill"));
            loaded = AdRequest.testFill;
            if (loaded) { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); }
            else if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>False when nothing is loaded; else uses up the ad and raises OnAdOpening.</summary>
        protected bool Open()
        {
            if (!loaded) return false;
            loaded = false;
            Debug.Log("[Ads] " + kind + " show " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            return true;
        }

        protected void Close() { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) : base("interstitial") { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { Load(); }

        public void Show() { if (Open()) Close(); }

        public void Destroy() { Debug.Log("[Ads] interstitial destroy " + adUnitId); }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        RewardBasedVideoAd() : base("rewarded video") { }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!Open()) return;
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
            Close();
        }
    }
}
