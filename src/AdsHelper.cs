/*
 * Static shortcuts to the AdsManager singleton's ad objects. The banner calls check for null
 * because AdsManager creates bannerView only on narrow screens. The readiness checks read
 * interstitial and rewardBasedVideo directly, so AdsManager.Start must have run first, since it
 * creates both.
 */
using UnityEngine;
using BRIVONOR;
using GoogleMobileAds.Api;

public static class AdsHelper
{
	public static void ShowBanner ()
	{
		if (Singleton<AdsManager>.instance.bannerView != null)
			Singleton<AdsManager>.instance.bannerView.Show ();
	}

	public static void HideBanner ()
	{
		if (Singleton<AdsManager>.instance.bannerView != null)
			Singleton<AdsManager>.instance.bannerView.Hide ();
	}

	public static void ShowInterstitial ()
	{
		Singleton<AdsManager>.instance.ShowInterstitial ();
	}

	public static void ShowRewardedVideo (Callback onRewardedSuccess)
	{
		Singleton<AdsManager>.instance.ShowRewardBasedVideo (onRewardedSuccess);
	}

	public static bool IsInterstialReady ()
	{
		return Singleton<AdsManager>.instance.interstitial.IsLoaded ();
	}

	public static bool IsRewardedVideoReady ()
	{
		return Singleton<AdsManager>.instance.rewardBasedVideo.IsLoaded ();
	}
}
