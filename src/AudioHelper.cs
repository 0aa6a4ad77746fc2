using UnityEngine;
using BRIVONOR;

/// <summary>
/// The Audio Helper. Method here allow any scripts to access Audio Manager much easier. Just call the function and it will do everything.
/// </summary>
public static class AudioHelper
{
    // Play Audio
    public static void PlayAudio(AudioID audioID)
    {
        AudioManager.instance.PlayAudio(audioID);
    }

    /// <summary>
    /// true mutes sound, false unmutes it. This applies to playing sources and to later ones.
    /// </summary>
    public static void SetMuteSound(bool isMute)
	{
        AudioManager.instance.MuteSound(isMute);
    }

    public static void SetMuteMusic(bool isMute)
	{
        AudioManager.instance.MuteMusic(isMute);
    }
}
