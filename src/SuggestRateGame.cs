/*
 * Asks the player once to rate the game when the configured level becomes ready. The listener is
 * added only if the saved flag is not set; on the matching level it shows a confirm window,
 * unsubscribes and saves the flag, so the prompt never appears again. Rating goes through
 * SocialHelper; declining does nothing.
 */
using UnityEngine;
using BRIVONOR;

public class SuggestRateGame : MonoBehaviour {

    public Sprite rateGameSprite;

    public int suggestRateGameAtLevel;

    void Awake()
    {
        if(!DataHelper.LoadBool(GameDataID.RateGame, false))
            Messenger.AddListener(GameEvent.LevelControl_ReadyLevel, OnLevelReady);
    }

    void OnLevelReady()
    {
        if(LevelTransition.instance.GetCurrentLevelIndex() == suggestRateGameAtLevel)
        {
            ShowSuggestRateGame();
            Messenger.RemoveListener(GameEvent.LevelControl_ReadyLevel, OnLevelReady);
            DataHelper.SaveBool(GameDataID.RateGame, true);
        }
    }

    void ShowSuggestRateGame()
    {
        ComfirmWindows.instance.ShowComfirmWindows("Like this game?\n Please support us by rate this game 5 stars", OnRateGame, OnCancelRateGame, rateGameSprite,"Rate","No, Thanks");
    }

    void OnRateGame()
    {
        SocialHelper.instance.RateGame();
    }

    void OnCancelRateGame()
    {
    }
}
