using UnityEngine;
using System.Collections.Generic;
using BRIVONOR;

/// <summary>
/// The Audio Manager. This class that manage all audio system in game. Including playing audio,
/// muting sound and music and also pause that audio. This class also have an audio pool managing system
/// and dictionary system for reference and managing audio clip easily.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	#region PUBLIC_PARAMETERS

	[Header("Audio Manager Settings")]
	public int startPool;						// The num of audio source in pool will create at start
	public bool isMuteSound;
	public bool isMuteMusic;
	[Range(0, 1)]
	public float soundVolume = 1;				// Global Sound Volume
	[Range(0, 1)]
	public float musicVolume = 1;               // Global Music Volume

	[Header("Game Audios")]
	public GameAudio[] gameAudios;				// Bank of audio for referencing
	#endregion

	#region PRIVATE_PARAMETERS

	// Dictionary for referencing, no need to drag and drop assign audio in script anymore
	private Dictionary<AudioID, GameAudio> gameAudioDictionary = new Dictionary<AudioID, GameAudio>();

	// Audio pooling system
	private List<AudioScript> audioPool = new List<AudioScript>();

	#endregion

	/// <summary>
	/// Both tables are built here, before any PlayAudio call can look up an ID or take a source.
	/// </summary>
	public override void Awake()
    {
        base.Awake();

		// Create dictionary for quick reference about audio
		InitializeAudioDictionary();

		// Create audio pool
		InitializeAudioPool();
    }

	/// <summary>
	/// Each audioID may appear only once in gameAudios. A repeated ID makes Dictionary.Add throw
	/// during Awake.
	/// </summary>
	private void InitializeAudioDictionary()
	{
		for (int i = 0; i < gameAudios.Length; i++)
		{
			gameAudioDictionary.Add(gameAudios[i].audioID, gameAudios[i]);
		}
	}

	// Create an audio pool including a specific amount of audio source
	private void InitializeAudioPool()
    {
        for (int i = 0; i < startPool; i++)
        {
            AddNewAudioScript();
        }
    }

	// Add new audio object to pool
	private AudioScript AddNewAudioScript()
    {
        GameObject audioObject = new GameObject("Audio Player");
        AudioSource audioSource = audioObject.AddComponent<AudioSource>();
        audioObject.transform.SetParent(t_transform);
        AudioScript audioScript = new AudioScript(audioSource);
        audioPool.Add(audioScript);
        return audioScript;
    }

	// Get an available audio. This function will return a none-playing audio source in the pool
	// If none available, then a new source will be created and added to the pool
	private AudioScript GetAvailableAudio()
    {
		for (int i = 0; i < audioPool.Count; i++)
		{
			if (!audioPool[i].IsPlaying()) return audioPool[i];
		}

		return AddNewAudioScript();
    }

	// ------------------------------- Audio Setting --------------------------------
	public void ChangeSoundVolume(float newVolume)
	{
		soundVolume = Mathf.Clamp(newVolume, 0, 1);

		foreach (AudioScript audio in audioPool) audio.ChangeAudioVolume(newVolume, AudioType.Sound);
	}

	public void ChangeMusicVolume(float newVolume)
	{
		musicVolume = Mathf.Clamp(newVolume, 0, 1);

		foreach (AudioScript audio in audioPool) audio.ChangeAudioVolume(newVolume, AudioType.Music);
	}

	// Mute or Unmute sound
	public void MuteSound(bool isMute)
	{
		isMuteSound = isMute;

		// For all sounds
		foreach (AudioScript audio in audioPool) audio.MuteAudio(isMute, AudioType.Sound);
	}

	// Mute or Unmute music
	public void MuteMusic(bool isMute)
	{
		isMuteMusic = isMute;

		// For all music
		foreach (AudioScript audio in audioPool) audio.MuteAudio(isMute, AudioType.Music);
	}
	// ------------------------------------------------------------------------------
	
	// ------------------------------ Play Audio ------------------------------------
	// Play an audio by specific ID
	public AudioScript PlayAudio(AudioID audioID)
	{
        // Get audio data
        GameAudio gameAudio = gameAudioDictionary[audioID];

		// Get an available audio
		AudioScript audio = GetAvailableAudio();

		// Plays the audio and just return the AudioScript so methods can be called afterwards in AudioScript if required
		audio.PlayAudio(gameAudio);

		return audio;
    }
    // ------------------------------------------------------------------------------

    // -------------------------- Controller Audio ----------------------------------
    // Stop audio
    public void StopAudio(AudioID audioID)
	{
		foreach (AudioScript audio in audioPool) audio.StopAudio(audioID);
    }

	// Stop every audio
	public void StopAllAudio()
	{
		foreach (AudioScript audio in audioPool) audio.StopAudio();
    }

	// Stop every audio music
	public void StopAllMusic()
	{
		foreach (AudioScript audio in audioPool)
		{
			if (audio.GetAudioType() == AudioType.Music) audio.StopAudio();
		}
    }

	// Stop every audio sound
	public void StopAllSound()
	{
		foreach (AudioScript audio in audioPool)
		{
			if (audio.GetAudioType() == AudioType.Sound) audio.StopAudio();
		}
    }

	// Pause audio
	public void PauseAudio(AudioID audioID)
	{
		foreach (AudioScript audio in audioPool) audio.PauseAudio(audioID, true);
	}

	// Pause every audio
	public void PauseAllAudio()
	{
		foreach (AudioScript audio in audioPool) audio.PauseAudio();
	}

	// Pause every audio music
	public void PauseAllMusic()
	{
		foreach (AudioScript audio in audioPool)
		{
			if (audio.GetAudioType() == AudioType.Music) audio.PauseAudio();
		}
	}

	// Pause every audio sound
	public void PauseAllSound()
	{
		foreach (AudioScript audio in audioPool)
		{
			if (audio.GetAudioType() == AudioType.Sound) audio.PauseAudio();
		}
	}

	// Resume audio
	public void ResumeAudio(AudioID audioID)
	{
		foreach (AudioScript audio in audioPool) audio.PauseAudio(audioID, false);
	}

	// Resume every audio
	public void ResumeAllAudio()
	{
		foreach (AudioScript audio in audioPool) audio.ResumeAudio();
	}

	// Resume every audio music
	public void ResumeAllMusic()
	{
		foreach (AudioScript audio in audioPool)
		{
			if (audio.GetAudioType() == AudioType.Music) audio.ResumeAudio();
		}
	}

	// Resume every audio sound
	public void ResumeAllSound()
	{
		foreach (AudioScript audio in audioPool)
		{
			if (audio.GetAudioType() == AudioType.Sound) audio.ResumeAudio();
		}
	}
	// ------------------------------------------------------------------------------
}

// The GameAudio class
[System.Serializable]
public class GameAudio
{
    public AudioClip clip;		// Audio clip
    public AudioID audioID;		// Audio ID (NAME)
	public AudioType audioType; // Audio Type (Diff BGM and SFX)
	public bool isLoop;			// Is this audio loop or not
	[Range(0, 1)]
	public float volume = 1;    // Base volume
}
