/*
 * Checks the start screen. The loading bar fills and is then removed, and saved ratings are
 * recounted into medals. Background music starts once. Two reminders are queued: a weekly
 * repeating one and a one-shot two days out, with delays in seconds.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LoadingFillsThenHidesWhileMusicAndRemindersStart()
    {
        // The played-music flag is static and outlives earlier tests, so reflection clears it to
        // let this start play the music.
        typeof(GameManager).GetField("isPlayedBGMusic", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Reached(2);
        DataManager.SaveLevelState(1, LevelState.GOOD);
        DataManager.numGoodMedal = 0;
        Session.Start();
        Session.Wait(0.75f);
        Image bar = Get<Image>("LoadingBar");
        Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
        // The counter was zeroed after the save, so a value of 1 here means loading recounted the
        // medals from saved states.
        Assert.Equal(1, DataManager.numGoodMedal);

        Session.Wait(1);
        Assert.Null(Session.Find("LoadingBar"));
        Assert.Single(log.FindAll(l => l.StartsWith("[Audio] play bg_music")));
        LocalNotification.Pending weekly = LocalNotification.pending[21879697];
        Assert.Equal(7 * 86400, weekly.delay);
        Assert.Equal(7 * 86400, weekly.repeat);
        Assert.Equal(2 * 86400, LocalNotification.pending[34927158].delay);
        Assert.Equal(0, LocalNotification.pending[34927158].repeat);

        Host.LoadScene(0);
        Session.Wait(2);
        // Reloading the menu scene must not start the music a second time.
        Assert.Single(log.FindAll(l => l.StartsWith("[Audio] play bg_music")));
    }
}
