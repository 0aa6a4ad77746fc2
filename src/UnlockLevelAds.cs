/*
 * After each level becomes ready, counts down suggestTime seconds and then shows a prompt to
 * unlock the next level through a rewarded video, if it is still locked. OnLevelReady disables
 * Update, returns on the final level, records the current level as the latest, hides the prompt if
 * the next level is already open, and otherwise restarts the countdown. A watched video unlocks
 * the level after the latest one, re-arms the ad helper and broadcasts the unlock event, which
 * also hides the prompt.
 */
using UnityEngine;
using BRIVONOR;
using UnityEngine.UI;

public class UnlockLevelAds : Singleton<UnlockLevelAds> {

    [Header("UI Reference")]
    public Button btnWatchAds;
    public GameObject suggestObj;

    [Space]
    [Header("Suggest unlock level")]
    public Sprite errorAdsSprite;
    public float suggestTime;
    float suggestTimeCD;

    int levelUnlock;

    public override void Awake()
    {
        base.Awake();

        btnWatchAds.onClick.AddListener(WatchAds);

        suggestTimeCD = suggestTime;

        Messenger.AddListener(GameEvent.LevelControl_ReadyLevel, OnLevelReady);
        Messenger.AddListener(GameEvent.Game_UnlockNextLevel, HideSuggestObj);
    }

    void OnLevelReady()
    {
        enabled = false;
        levelUnlock = LevelTransition.instance.GetCurrentLevelIndex() + 1;

        // With 10 levels the threshold is 11: current index 9 gives 10 and continues, index 10
        // gives 11 and returns with Update left disabled.
        if(levelUnlock >= LevelDataHelper.GetNumTotalevel() + 1) //is final level
        {
            return;
        }

        DataManager.SetLastestLevel(LevelTransition.instance.GetCurrentLevelIndex());

        if (DataManager.LoadLevelState(levelUnlock) != LevelState.LOCKED)
        {
            HideSuggestObj();
            return;
        }
        enabled = true;
        suggestTimeCD = suggestTime;
    }

    void Update()
    {
        // The countdown runs only while the component is enabled, which OnLevelReady decides.
        suggestTimeCD -= Time.deltaTime;
        if(suggestTimeCD < 0)
        {
            SuggestUnlockLevel();
            enabled = false;
        }
    }

    void SuggestUnlockLevel()
    {
        // Checked again because the level may have been unlocked during the countdown.
        if (DataManager.LoadLevelState(levelUnlock) == LevelState.LOCKED)
        {
            suggestObj.SetActive(true);
        }
    }

    public void WatchAds()
    {
        if(AdsHelper.IsRewardedVideoReady())
            AdsHelper.ShowRewardedVideo(OnWatchRewardVideoSuccess);
        else
        {
            // If no video is ready, the dialog's OK does nothing and Try Again calls WatchAds
            // again.
            ComfirmWindows.instance.ShowComfirmWindows("Can't load ads at this moment\n please check your network", Cancel, WatchAds, errorAdsSprite, "OK", "Try Again");
        }
    }

    void Cancel()
    {

    }

	void OnWatchRewardVideoSuccess()
    {
		UnlockNextLevel ();
    }

    void UnlockNextLevel()
    {
        HideSuggestObj();

        int lastestLevel = DataManager.GetLastestLevel();

        // Uses the saved latest level that OnLevelReady set to the current index, so it unlocks
        // the level after the current one.
        DataManager.SaveLevelState(lastestLevel + 1, LevelState.UNLOCKED);

        ShowAdsScript.instance.StandByForNextAd();
        
        Messenger.Broadcast(GameEvent.Game_UnlockNextLevel);
    }

    void HideSuggestObj()
    {
        suggestObj.SetActive(false);
    }
}
