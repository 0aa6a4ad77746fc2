/*
 * Binds two toggles to the mute settings: each change mutes or unmutes through AudioHelper, saves
 * the flag through DataHelper and shows the matching on or off icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BRIVONOR;

/// <summary>
/// The Setting Buttons. A class in menu scene. Respond for turning on and off sound and music.
/// </summary>
public class SettingButtons : MonoBehaviour
{
	public Toggle tglSound;
    public Toggle tglMusic;

    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject musicOn;
    public GameObject musicOff;

	private void Start () {
		tglSound.onValueChanged.AddListener(ToggleSound);
		tglMusic.onValueChanged.AddListener(ToggleMusic);

        // Setting isOn fires the listeners above only if the value changes; a missing save
        // defaults to false, unmuted.
        tglMusic.isOn = DataHelper.LoadBool(GameDataID.Setting_Music, false);
        tglSound.isOn = DataHelper.LoadBool(GameDataID.Setting_Sound, false);

		// These calls apply the loaded state even when no change event fired.
		ToggleSound(tglSound.isOn);
		ToggleMusic(tglMusic.isOn);
	}

	/// <summary>
	/// Toggle on means muted, and the saved value is that mute flag.
	/// </summary>
	private void ToggleSound(bool isMute)
    {
        AudioHelper.SetMuteSound(isMute);
        DataHelper.SaveBool(GameDataID.Setting_Sound, isMute);
        if (isMute)
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
        }
        else
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
        }
    }

	private void ToggleMusic(bool isMute)
    {
        AudioHelper.SetMuteMusic(isMute);
        DataHelper.SaveBool(GameDataID.Setting_Music, isMute);

        if (isMute)
        {
            
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }
        else
        {
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }
    }
}
