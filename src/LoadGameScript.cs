/*
 * Shows a loading screen for a fixed time. Start initialises game data through DataManager, shows
 * the first child and starts a countdown. Update fills the bar as time passes and deactivates this
 * object once the countdown drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadGameScript : MonoBehaviour {
    public float loadingTime;
    float loadingTimeCD;

    [Header("Loading UI Reference")]
    public Image imgLoadingBar;

    private void Start () {
        InitializeGame ();
        transform.GetChild (0).gameObject.SetActive (true);
        loadingTimeCD = loadingTime;
    }

    //This method is used to initialize the game data
    private void InitializeGame () {
        DataManager.InitializeData ();
    }

    private void Update () {
        loadingTimeCD -= Time.deltaTime;
        // The fill is the elapsed fraction. With loadingTime 2 and 0.5 seconds left, it is 0.75.
        imgLoadingBar.fillAmount = 1 - (loadingTimeCD / loadingTime);
        if (loadingTimeCD < 0)
            gameObject.SetActive (false);
    }
}
