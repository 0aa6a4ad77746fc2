/*
 * Checks that the music and sound toggles flip the mute flags on AudioManager and swap each
 * toggle's on and off icons. It also checks that the muted state comes back on the next StartGame.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void TogglesMuteSwapIconsAndComeBackAtNextStart()
    {
        Reached(1);
        StartGame();
        Session.Click("MusicToggle");
        Assert.True(AudioManager.instance.isMuteMusic);
        Assert.Null(Session.Find("MusicToggleOn"));
        Assert.NotNull(Session.Find("MusicToggleOff"));
        Session.Click("SoundToggle");
        Assert.True(AudioManager.instance.isMuteSound);
        Assert.NotNull(Session.Find("SoundToggleOff"));

        StartGame();
        Assert.True(AudioManager.instance.isMuteSound && AudioManager.instance.isMuteMusic);
        Assert.NotNull(Session.Find("MusicToggleOff"));
        Session.Click("MusicToggle");
        // Sound is still muted at this point, so the toggle's click sound is logged as muted.
        Assert.Contains("[Audio] play click (muted)", log);
        Assert.False(AudioManager.instance.isMuteMusic);
        Session.Click("SoundToggle");
        Assert.False(AudioManager.instance.isMuteSound);
        Assert.NotNull(Session.Find("SoundToggleOn"));
        Assert.Null(Session.Find("SoundToggleOff"));
    }
}
