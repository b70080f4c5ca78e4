using UnityEngine;

/// <summary>
/// Static sound player. Audio.AudioPool picks the clips; every playback comes through here. The
/// audio object is made on first use and made again if it was destroyed.
/// </summary>
public static class AudioManager
{
    #region FIELDS
    private const string SOUND_VOLUME_KEY = "SoundVolume";
    private const string MUSIC_VOLUME_KEY = "MusicVolume";

    private static GameObject audioObject;
    private static AudioSource soundSource;
    private static AudioSource musicSource;
    private static AudioSource secondaryMusicSource;
    #endregion

    #region PROPERTIES
    public static float MaxSoundVolume
    {
        get
        {
            return 1f;
        }
    }
    public static float SoundVolume
    {
        get
        {
            return PlayerPrefs.GetFloat(SOUND_VOLUME_KEY, MaxSoundVolume);
        }
    }
    public static float MaxMusicVolume
    {
        get
        {
            return 1f;
        }
    }
    public static float MusicVolume
    {
        get
        {
            return PlayerPrefs.GetFloat(MUSIC_VOLUME_KEY, MaxMusicVolume);
        }
    }
    #endregion

    #region CUSTOM_METHODS
    public static void ReproduceSound(AudioClip clip)
    {
        CheckSources();
        soundSource.volume = SoundVolume;
        soundSource.PlayOneShot(clip, 1f);
    }

    /// <summary>
    /// Replaces whatever the main music channel plays.
    /// </summary>
    public static void ReproduceMusic(AudioClip clip, bool loop)
    {
        CheckSources();
        PlayOn(musicSource, clip, loop, MusicVolume);
    }

    /// <summary>
    /// Plays over the main music (star power-up, black hole), replacing what this channel plays.
    /// </summary>
    public static void ReproduceSecondaryMusic(AudioClip clip, bool loop)
    {
        CheckSources();
        PlayOn(secondaryMusicSource, clip, loop, MusicVolume);
    }

    public static void StopMusic()
    {
        CheckSources();
        musicSource.Stop();
    }

    public static void StopSecondaryMusic()
    {
        CheckSources();
        secondaryMusicSource.Stop();
    }

    public static void SetSoundVolume(float volume)
    {
        PlayerPrefs.SetFloat(SOUND_VOLUME_KEY, volume);
        CheckSources();
        soundSource.volume = volume;
    }

    /// <summary>
    /// Applies to both music channels at once; save keeps the volume for the next session.
    /// </summary>
    public static void SetMusicVolume(float volume, bool save)
    {
        if (save)
        {
            PlayerPrefs.SetFloat(MUSIC_VOLUME_KEY, volume);
        }
        CheckSources();
        musicSource.volume = volume;
        secondaryMusicSource.volume = volume;
    }

    private static void PlayOn(AudioSource source, AudioClip clip, bool loop, float volume)
    {
        source.Stop();
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.Play();
    }

    private static void CheckSources()
    {
        if (audioObject == null)
        {
            audioObject = new GameObject("AudioManager");
            Object.DontDestroyOnLoad(audioObject);
            soundSource = audioObject.AddComponent<AudioSource>();
            musicSource = audioObject.AddComponent<AudioSource>();
            secondaryMusicSource = audioObject.AddComponent<AudioSource>();
        }
    }
    #endregion
}
