/*
 * Turns the saved medal counts into a whole-number completion percentage for a label and a fill
 * bar each time the panel is enabled, counting up to three medals per level. GetGameScore gives
 * the raw medal sum to other classes, such as the leaderboard report.
 */
using BRIVONOR;
using UnityEngine;
using UnityEngine.UI;

public class GameProgress : MonoBehaviour
{
    [Header("UI Reference")]
    public Text txtGameProgress;
    public Image progressBar;

    private int numTotalLevel;

    //---------------Init----------------
    private void Awake()
    {
        // Awake runs before this object's first OnEnable, so the level count is ready before the
        // percentage needs it.
        numTotalLevel = LevelDataHelper.GetNumTotalevel();
    }

    public static int GetGameScore()
    {
        int numGoodMedal = DataManager.numGoodMedal;
        int numPerfectMedal = DataManager.numPerfectMedal;
        int numIncredibleMedal = DataManager.numIncredibleMedal;
        return numGoodMedal + numPerfectMedal + numIncredibleMedal;
    }

    //------------Event---------------
    private void OnEnable()
    {
        int numGoodMedal = DataManager.numGoodMedal;
        int numPerfectMedal = DataManager.numPerfectMedal;
        int numIncredibleMedal = DataManager.numIncredibleMedal;
        // For example, 7 medals over 10 levels is 7 / 30 = 23.3, floored to 23%.
        int progressValue = Mathf.FloorToInt((numGoodMedal + numPerfectMedal + numIncredibleMedal) / (float)(numTotalLevel * 3) * 100);
        if (txtGameProgress != null)
        {
            txtGameProgress.text = "Game Progress: " + progressValue + "%";
        }
        if (progressBar != null)
        {
            // The bar uses the floored value, so it moves in whole-percent steps, here 0.23.
            progressBar.fillAmount = progressValue / 100f;
        }
    }
}
