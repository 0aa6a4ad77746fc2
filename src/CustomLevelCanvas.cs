/*
 * Holds the canvas shown in place of level 0 and of the level after the last one, with share and
 * support buttons on the last and a tutorial button on the first. On first play it highlights the
 * tutorial button and blocks touch and the level select button until the tutorial opens.
 */
using UnityEngine;
using UnityEngine.UI;
using BRIVONOR;

public class CustomLevelCanvas : Singleton<CustomLevelCanvas> {
	[Header ("Last Level UI References")]
	public GameObject lastLevelRoot;
	public Button btnShare;
	public Button btnSupport;
	[Header ("First Level UI References")]
	public GameObject firstLevelRoot;
	public Button btnOpenTutorial;
	public WindowUIScript tutorialMenu;
	public GameObject levelSelectButton;
	public GameObject focusBG;

	/// <summary>
	/// Loaded from saved data in InitializeTutorial with a default of false, so a fresh install
	/// shows the tutorial prompt.
	/// </summary>
	bool isReadTutorialYet = true;

	public override void Awake ()
	{
		base.Awake ();

		btnOpenTutorial.onClick.AddListener (OpenTutorial);

		InitializeTutorial ();

		btnShare.onClick.AddListener (Share);
		btnSupport.onClick.AddListener (Support);
	}

	void Share ()
	{
		Singleton<SocialHelper>.instance.ShareImage ();
	}

	void Support ()
	{
		// Prefers a rewarded video and falls back to an interstitial when none is ready.
		if (AdsHelper.IsRewardedVideoReady ()) {
			AdsHelper.ShowRewardedVideo (null);
		} else {
			AdsHelper.ShowInterstitial ();
		}
	}

	void InitializeTutorial ()
	{
		isReadTutorialYet = DataManager.LoadBool (GameDataID.Tutorial_Gameplay, false);
		if (isReadTutorialYet) {
			return;
		}

		btnOpenTutorial.GetComponent<Animator> ().enabled = true;
		focusBG.SetActive (true);
		TouchDetect.DeactiveTouchDetect ();
		levelSelectButton.SetActive (false);
	}

	void OpenTutorial ()
	{
		btnOpenTutorial.GetComponent<Animator> ().enabled = false;
		tutorialMenu.ActiveWindow ();
		focusBG.SetActive (false);
	}

	/// <summary>
	/// Both open methods switch which root is visible and activate the whole canvas object.
	/// </summary>
	public void OpenFirstLevelCanvas ()
	{
		firstLevelRoot.SetActive (true);
		lastLevelRoot.SetActive (false);
		t_gameObject.SetActive (true);
	}

	public void OpenLastLevelCanvas ()
	{
		firstLevelRoot.SetActive (false);
		lastLevelRoot.SetActive (true);
		t_gameObject.SetActive (true);
	}
}
