/*
 * Holds the banner, interstitial and rewarded video objects and loads them through the Google
 * Mobile Ads API. Awake picks the ad unit IDs into androidAdsID. Start then wires the rewarded
 * video events, requests each ad, and builds the banner only on narrow screens. Interstitials and
 * rewarded videos are requested again from their closed handlers, so a fresh one starts loading
 * after each view. A reward callback passed to ShowRewardBasedVideo is kept in a field and called
 * from the rewarded event.
 */
using UnityEngine;

using GoogleMobileAds.Api;
using System;
using BRIVONOR;

public class AdsManager : Singleton<AdsManager>
{
	/// <summary>
	/// Filled by InitializeAd; all three request methods read their unit IDs from this field.
	/// </summary>
	public PlatformAdsID androidAdsID;
	public PlatformAdsID iOSAdsID;

	public BannerView bannerView;
	public InterstitialAd interstitial;
	public RewardBasedVideoAd rewardBasedVideo;
	/// <summary>
	/// Callback for success case
	/// </summary>
	private Callback rewardedSuccessCallback;

	/// <summary>
	/// InitializeAd runs in Awake so the IDs are set before Start issues the first requests.
	/// </summary>
	public override void Awake ()
	{
		base.Awake ();

		InitializeAd ();
	}

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		// RewardBasedVideoAd.Instance is one shared object, so handlers are attached once here and
		// later loads reuse it instead of creating a new ad.
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Rewarded video:
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		// Banner
		if (Camera.main.aspect <= 1.4f)
		{
			// Aspect is width over height, so a 4:3 screen at 1.33 gets this top banner, while
			// 16:9 at 1.78 leaves bannerView null, which AdsHelper checks for.
			RequestBanner ();
			bannerView.Show ();
		}
		// Interstitial
		RequestInterstitial ();
		// Rewarded Video
		RequestRewardBasedVideo ();
	}

	private AdRequest CreateAdRequest ()
	{
		return new AdRequest.Builder ().Build ();
	}

	private void RequestBanner ()
	{
		string bannerAdUnitId = androidAdsID.bannerID;
		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView (bannerAdUnitId, AdSize.Banner, AdPosition.Top);

		// Load a banner ad.
		bannerView.LoadAd (CreateAdRequest ());
	}

	private void RequestInterstitial ()
	{
		string adUnitId = androidAdsID.interstitialID;

		// Create an interstitial.
		interstitial = new InterstitialAd (adUnitId);

		// Listen to the closed ad event from the interstitial to load 
		// a new one whenever we close the ads.
		interstitial.OnAdClosed += Interstitial_OnAdClosed;

		// Load an interstitial ad.
		interstitial.LoadAd (CreateAdRequest ());
	}

	private void RequestRewardBasedVideo ()
	{
		string adUnitId = androidAdsID.rewardedVideoID;

		// The rewarded video takes its unit ID with each request, unlike the banner and
		// interstitial, which take it in their constructors.
		rewardBasedVideo.LoadAd (CreateAdRequest (), adUnitId);
	}

	/// <summary>
	/// Request again for ad after the ad was closed
	/// </summary>
	private void Interstitial_OnAdClosed (object sender, EventArgs e)
	{
		// The used interstitial is destroyed before RequestInterstitial replaces the field with a
		// new instance and subscribes this handler on it.
		interstitial.Destroy ();
		RequestInterstitial ();
	}

	/// <summary>
	/// Call to show the interstitial if it's loaded
	/// </summary>
	public void ShowInterstitial ()
	{
		if (interstitial.IsLoaded ())
		{
			interstitial.Show ();
		}
		else
		{
			print ("Interstitial is not ready yet");
		}
	}


	private void InitializeAd ()
	{
		// The draw is compared against 15 and 75, giving three bands. Below 15 returns early and
		// leaves androidAdsID and iOSAdsID holding whatever they already had. 15 to 74 picks the
		// first ID set, and 75 or more picks the second; a draw of 40 takes the first set.
		int randomInt = ERandom.Range (0, 100);

		PlatformAdsID adsID = new PlatformAdsID ();



		if (randomInt < 15) //Advertisement % 0-14
		{
			return;
		}
		else if (randomInt < 75)
		{
			adsID.bannerID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_ID_A";
			adsID.interstitialID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_ID_A";
			adsID.rewardedVideoID = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_VIDEO_ID_A";
		}
		else
		{
			adsID.bannerID = "ca-app-pub-YYYYYYYYYYYYYYYY/BANNER_ID_B";
			adsID.interstitialID = "ca-app-pub-YYYYYYYYYYYYYYYY/INTERSTITIAL_ID_B";
			adsID.rewardedVideoID = "ca-app-pub-YYYYYYYYYYYYYYYY/REWARDED_VIDEO_ID_B";
		}

		androidAdsID = adsID;
		iOSAdsID = adsID;
	}

	public void ShowRewardBasedVideo (Callback onRewardSuccess)
	{
		// The callback is stored even when no video is loaded and stays until the next call
		// replaces it, so a reward event always calls the most recent one.
		rewardedSuccessCallback = onRewardSuccess;

		if (rewardBasedVideo.IsLoaded ())
		{
			rewardBasedVideo.Show ();
		}
		else
		{
			print ("Reward based video ad is not ready yet");
		}
	}

	#region RewardBasedVideo callback handlers

	public void HandleRewardBasedVideoLoaded (object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
	}

	public void HandleRewardBasedVideoOpened (object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoStarted (object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoClosed (object sender, EventArgs args)
	{
		// Requesting here starts loading the next video as soon as one is closed.
		RequestRewardBasedVideo ();
	}

	public void HandleRewardBasedVideoRewarded (object sender, Reward args)
	{
		// Called from the OnAdRewarded event subscribed in Start; the null check covers rewards
		// that arrive when no callback was given.
		if (rewardedSuccessCallback != null)
			rewardedSuccessCallback ();
	}

	public void HandleRewardBasedVideoLeftApplication (object sender, EventArgs args)
	{
	}

	#endregion

	#region Struct

	/// <summary>
	/// Serializable so the IDs can be set in the Inspector; InitializeAd overwrites both fields
	/// unless it returns early.
	/// </summary>
	[System.Serializable]
	public struct PlatformAdsID
	{
		public string bannerID;
		public string interstitialID;
		public string rewardedVideoID;
	}

	#endregion
}
