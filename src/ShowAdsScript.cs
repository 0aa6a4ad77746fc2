/*
 * Limits interstitial ads after level wins with a countdown that ticks down in Update. A win shows
 * an ad only once the countdown has run out and an ad is ready, and each ad shown lengthens the
 * next wait, up to a cap. StandByForNextAd pushes the wait to at least 60 seconds.
 */
using UnityEngine;
using BRIVONOR;

public class ShowAdsScript : Singleton<ShowAdsScript>
{
    [Header("Show ads properties")]
    public float startShowAdsRate;
    public float increaseShowAdRate;
    public float maxShowAdsRate;

    private float currentShowAdsRate;
    private float showAdsCD;

    public override void Start()
    {
        base.Start();
        Messenger.AddListener<LevelState>(GameEvent.Game_Win, OnWin);
        showAdsCD = startShowAdsRate;
        currentShowAdsRate = startShowAdsRate;
    }

    private void Update()
    {
        // Counting stops once the value is below zero, so it rests just under zero until the next
        // reset.
        if (showAdsCD >= 0)
        {
            showAdsCD -= Time.deltaTime;
        }
    }

    public void StandByForNextAd()
    {
        if (showAdsCD < 60)
            showAdsCD = 60;
    }

    private void OnWin(LevelState levelState)
    {
        if (showAdsCD <= 0 && AdsHelper.IsInterstialReady())
        {
            
            // For example, with start 30, increase 15 and max 60, the first ad can come after 30
            // s, then the gaps are 45, 60 and 60 s.
            currentShowAdsRate += increaseShowAdRate;
            if (currentShowAdsRate > maxShowAdsRate)
            {
                currentShowAdsRate = maxShowAdsRate;
            }
            showAdsCD = currentShowAdsRate;
            AdsHelper.ShowInterstitial();
        }
    }
}
