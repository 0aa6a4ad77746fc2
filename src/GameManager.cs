/*
 * Starts background music, schedules reminder notifications and signs the player in at startup,
 * and exposes banner, data reset, unlock-all and exit-confirmation actions for other code or UI to
 * call.
 */
using UnityEngine;
using BRIVONOR;

public class GameManager : Singleton<GameManager> {
	public Sprite sprExit;
	/// <summary>
	/// Static, so it outlives scene reloads and the music is started only by the first GameManager.
	/// </summary>
	static bool isPlayedBGMusic = false;
	NotificationManager t_notificationManager;

	void OnLoginOK ()
	{
	}

	void OnLoginFailed ()
	{
	}

	public override void Awake ()
	{
		base.Awake ();
		t_notificationManager = GetComponent<NotificationManager> ();
	}

	public override void Start ()
	{
		base.Start ();
		if (!isPlayedBGMusic) {
			AudioHelper.PlayAudio (AudioID.BGMusic);
			isPlayedBGMusic = true;
		}
		PushNotification ();
		// Signs the player in to the leaderboard service; the answer picks the callback.
		Social.localUser.Authenticate (success => {
			if (success)
				OnLoginOK ();
			else
				OnLoginFailed ();
		});
	}

	void PushNotification ()
	{
		// A reminder every 7 days plus a single one after 2 days.
		t_notificationManager.NotificationRepeatDay (7);
		t_notificationManager.NotificationOneTimeDay (2);
	}

	public void ShowBanner ()
	{
		AdsHelper.ShowBanner ();
	}

	public void HideBanner ()
	{
		AdsHelper.HideBanner ();
	}

	public void ResetPlayerPref ()
	{
		PlayerPrefs.DeleteAll ();
	}

	public void UnlockAllLevel ()
	{
		int numTotalLevel = LevelDataHelper.GetNumTotalevel ();
		// Levels 1 to the total inclusive; level 0 is left unchanged.
		for (int i = 1; i <= numTotalLevel; i++) {
			DataManager.SaveLevelState (i, LevelState.UNLOCKED);
		}
	}

	public void ComfirmExitGame ()
	{
		ComfirmWindows.instance.ShowComfirmWindows ("Are you sure you want to exit game?",
			OnExitOK, OnExitCancel,
			sprExit, "OK", "Cancel");
	}

	void OnExitOK ()
	{
		Application.Quit ();
	}

	void OnExitCancel ()
	{
		
	}
}
