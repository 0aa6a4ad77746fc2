using UnityEngine;
using BRIVONOR;

/// <summary>
/// The AudioScript. An script that attached to each audio player. This class handle all action call from Audio Manager
/// </summary>
public class AudioScript
{
	public enum AudioState
	{
		Stopped,
		Playing,
		Paused
	}

    private AudioID audioID;				// Current audio ID of this audio source
	private AudioType audioType;            // Current audio type of this audio source
    private AudioSource t_audioSource;		// The audio source
	private AudioState audioState;           // The state of this audio source
	private float baseVolume = 1f;			// Base Volume of current audio

	public AudioScript(AudioSource audioSource)
	{
		t_audioSource = audioSource;
	}

    // Play audio and setup all status : volume, loop, etc
    public void PlayAudio(GameAudio gameAudio)
	{
        audioID = gameAudio.audioID;
		audioType = gameAudio.audioType;
		baseVolume = gameAudio.volume;

		float volume;
		bool isMute;
		if (audioType == AudioType.Music)
		{
			volume = AudioManager.instance.musicVolume;
			isMute = AudioManager.instance.isMuteMusic;
		}
		else
		{
			volume = AudioManager.instance.soundVolume;
			isMute = AudioManager.instance.isMuteSound;
		}

		t_audioSource.clip = gameAudio.clip;
		t_audioSource.loop = gameAudio.isLoop;
		t_audioSource.volume = baseVolume * volume;
		t_audioSource.mute = isMute;
		t_audioSource.Play();

		audioState = AudioState.Playing;
	}

    // Stop this audio
    public void StopAudio()
	{
		t_audioSource.Stop();
		audioState = AudioState.Stopped;
	}

	// Pausing
	public void PauseAudio()
	{
		t_audioSource.Pause();
		audioState = AudioState.Paused;
	}

	// Resume if audio clip is paused
	public void ResumeAudio()
	{
		t_audioSource.UnPause();
		audioState = AudioState.Playing;
	}

	// If the audio not stop yet, return true. Else (stop or not play at specific time)
	// then return false. The difference is the source now don't hold a valid audio
	public bool IsPlaying()
	{
		if (audioState == AudioState.Stopped || (audioState == AudioState.Playing && !t_audioSource.isPlaying))
		{
			return false;
		}
		else return true;
	}

	public AudioType GetAudioType()
	{
		return audioType;
	}

	// Change Audio Volume
	public void ChangeAudioVolume(float newVolume, AudioType settingType)
	{
		// If setting type is not match, then skip
		if (audioType != settingType) return;

		newVolume = Mathf.Clamp(newVolume, 0, 1);
		t_audioSource.volume = newVolume * baseVolume;
	}

	// Mute or Unmute each sound
	public void MuteAudio(bool isMute, AudioType settingType)
	{
		// If setting type is not match, then skip
		if (audioType != settingType) return;

		t_audioSource.mute = isMute;
    }

	// Stop a specific audio. Because many source have same audio
	public void StopAudio(AudioID id)
	{
		if (audioID == id || id == AudioID.AllAudio)
		{
			StopAudio();
		}
	}

	// Pause or Resume a specific audio. Because many source have same audio
	public void PauseAudio(AudioID id, bool isPause)
	{
		if (audioID == id || id == AudioID.AllAudio)
		{
			if (audioState != AudioState.Stopped)
			{
				if (isPause) PauseAudio();
				else ResumeAudio();
			}
		}
	}
}
