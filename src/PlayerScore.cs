/*
 * Shows the sum of the three medal counts each time the panel is enabled. It also wires two
 * buttons: one asks SocialHelper to share an image, and the other posts the same sum through
 * Unity's Social API to the leaderboard named in GPGSIds and opens the leaderboard view.
 */
using BRIVONOR;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScore : MonoBehaviour
{
    [Header("UI Reference")]
    public Text txtScore;
    public Button btnShare;
    public Button btnLeaderboard;

    private int totalScore;
    private int currentTotalScore = -1;

    private void Awake()
    {
        btnShare.onClick.AddListener(OnClickShare);
        btnLeaderboard.onClick.AddListener(OnClickLeaderboard);
    }

    private void OnEnable()
    {
        int numGoodMedal = DataManager.numGoodMedal;
        int numPerfectMedal = DataManager.numPerfectMedal;
        int numIncredibleMedal = DataManager.numIncredibleMedal;
        totalScore = numGoodMedal + numPerfectMedal + numIncredibleMedal;
        if (totalScore != currentTotalScore)
        {
            currentTotalScore = totalScore;
        }
        // The sum is recomputed on every enable, so medals earned while the panel was hidden show
        // when it reappears.
        txtScore.text = totalScore.ToString();
    }

    private void OnClickShare()
    {
        SocialHelper.instance.ShareImage();
    }

    /// <summary>
    /// Reports the medal total to the leaderboard, then shows it. The service refuses the report
    /// while nobody is signed in.
    /// </summary>
    private void OnClickLeaderboard()
    {
        // The result callback is empty, and the board opens straight away without waiting for the
        // report to finish.
        Social.ReportScore(GameProgress.GetGameScore(), GPGSIds.leaderboard_most_ridiculous_players, success => { });
        Social.ShowLeaderboardUI();
    }
}
