/*
 * Captures the screen as a PNG and hands it to the Android share sheet, and opens the store page
 * for rating. ShareImage starts the capture coroutine only when none is running; isProcessing is
 * raised when the coroutine starts and cleared one frame after the share intent is sent. Awake
 * builds a store web link from the application identifier, which is appended to the share message.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BRIVONOR;
using System;

public class SocialHelper : Singleton<SocialHelper> {

    [Header("Game Sharing")]
    public string shareTitle;
    [TextArea] public string shareMessage;

    public string iOSAppID;

    string strStoreLink;

    bool isProcessing;

    public override void Awake()
    {
        base.Awake();

        strStoreLink = "http://play.google.com/store/apps/details?id=" + Application.identifier;
    }

    #region Sharing functions
    public void ShareImage ()
    {
        if (!isProcessing)
        {
            StartCoroutine(IECaptureScreenshot());
        }
	}

	public IEnumerator IECaptureScreenshot ()
    {
        isProcessing = true;
		// Waiting until the end of the frame lets ReadPixels read the fully rendered frame.
		yield return new WaitForEndOfFrame ();

		Texture2D screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply ();

		byte[] dataToSave = screenTexture.EncodeToPNG ();
		// The PNG bytes are already encoded, so the texture is destroyed at once to free its
		// memory.
		Destroy (screenTexture);

		// The file name has one-second resolution; a second capture within the same second writes
		// to the same path and replaces the file.
		string destination = Path.Combine (Application.persistentDataPath, System.DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes (destination, dataToSave);

		// In the Editor the file is still written, but the Android intent calls are skipped.
		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			// The intent points at the saved file through a file URI built from its absolute path.
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), shareMessage + "\nGet this game on Google Play: \n" + strStoreLink);
            intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), shareTitle);
			intentObject.Call<AndroidJavaObject> ("setType", "image/png");

			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			// Starting the activity from Unity's current activity opens the system share chooser.
			currentActivity.Call ("startActivity", intentObject);
		}
        

		yield return new WaitForEndOfFrame ();
        isProcessing = false;
	}

    /// <summary>
    /// Deletes any earlier screenshot first, so the polling coroutine only sees the file once the
    /// new capture has been written; it checks every 0.05 seconds.
    /// </summary>
    void ShareScreenshotIOS()
    {
        string filename = "screenshot.png";

        string screenshotPath = Application.persistentDataPath + "/" + filename;

        if (File.Exists(screenshotPath))
        {
            File.Delete(screenshotPath);
        }

        Application.CaptureScreenshot(filename);

        StartCoroutine(IEShareScreenshotIOS(screenshotPath));
    }

    IEnumerator IEShareScreenshotIOS(string screenshotPath)
    {
        while (!File.Exists(screenshotPath))
        {
            yield return new WaitForSeconds(0.05f);
        }
    }

    #endregion

    public void RateGame()
    {
        // The market scheme opens the app's page in the store app rather than the browser.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
