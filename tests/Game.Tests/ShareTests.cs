/*
 * Checks sharing from the score panel and from the final page. Each share writes one screenshot
 * into persistent storage and builds an Android intent. The intent's text holds the share message
 * and a store link for this app, and an activity is then started with it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareTests : GameTest
{
    [Fact]
    public void ShareWritesTheScreenshotAndBuildsTheIntent()
    {
        Reached(5);
        DataManager.SaveLevelState(5, LevelState.GOOD);
        StartGame();
        Session.Click("ScoreButton");
        Session.Wait(0.5f);
        Session.Click("ShareButton");
        Session.Wait(0.1f);

        string png = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        AndroidJavaObject intent = AndroidJavaObject.created.First(o => o.className == "android.content.Intent" && !(o is AndroidJavaClass));
        // The text extra is the two-argument call keyed by EXTRA_TEXT, and its second argument is
        // the full message.
        object[] text = intent.calls.Single(c => c.Value.Length == 2 && (string)c.Value[0] == "android.content.Intent.EXTRA_TEXT").Value;
        Assert.Contains(SocialHelper.instance.shareMessage, (string)text[1]);
        Assert.Contains("details?id=" + Application.identifier, (string)text[1]);
        Assert.Contains(AndroidJavaObject.created, o => o.calls.Any(c => c.Key == "startActivity" && c.Value[0] == intent));

        // The final page shares the same way.
        File.Delete(png);
        Session.Click("CloseScoreButton");
        Session.Wait(0.5f);
        Session.Drag(2, 0, 1, 0);
        Session.Click("ShareFinalButton");
        Session.Wait(0.1f);
        // Deleting the first screenshot earlier lets this count see only the file that the final
        // page wrote.
        Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
    }
}
