using UnityEngine;

// Plays the game's music and sound effects through two AudioSources at the player's saved volumes.
public class SoundManager : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioSource fxSource;
    public AudioPrefab[] uiAudios;

    private GameManager gameManager;
    private bool hasPreviousMusic;
    private AudioClip previousMusic;
    private bool previousMusicLoops;

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;

        if (musicSource == null)
            musicSource = gameObject.AddComponent<AudioSource>();
        if (fxSource == null)
            fxSource = gameObject.AddComponent<AudioSource>();

        musicSource.volume = gameManager.gameLoader.GetMusicSourceVolume();
        fxSource.volume = gameManager.gameLoader.GetSFXSourceVolume();
    }

    #region FX
    public void PlayFXSound(UIAudio audio)
    {
        int index = (int)audio;
        if (uiAudios != null && index < uiAudios.Length)
        {
            PlayFXSound(uiAudios[index]);
        }
    }

    public void PlayFXSound(AudioPrefab audio)
    {
        PlayFXSound(audio, false);
    }

    public void PlayFXSound(AudioPrefab audio, bool exclusive)
    {
        if (audio != null)
        {
            PlayFXSound(audio.clip, exclusive);
        }
    }

    /// <summary>
    /// An exclusive clip (a voice line, a loop) takes the effects source over from the one before and StopFXSound stops it;
    /// any other clip plays over what is playing.
    /// </summary>
    public void PlayFXSound(AudioClip clip, bool exclusive)
    {
        if (clip == null)
            return;

        if (exclusive)
        {
            fxSource.Stop();
            fxSource.clip = clip;
            fxSource.Play();
        }
        else
        {
            fxSource.PlayOneShot(clip);
        }
    }

    public void StopFXSound()
    {
        fxSource.Stop();
    }
    #endregion

    #region Music
    /// <summary>
    /// Plays a theme over the current music (the beast theme); ResumePreviousMusic goes back to the music before it.
    /// </summary>
    public void PlayMusic(AudioPrefab music, bool loop)
    {
        if (music == null || music.clip == null)
            return;

        if (!hasPreviousMusic)
        {
            hasPreviousMusic = true;
            previousMusic = musicSource.isPlaying ? musicSource.clip : null;
            previousMusicLoops = musicSource.loop;
        }

        musicSource.clip = music.clip;
        musicSource.loop = loop;
        musicSource.Play();
    }

    public void ResumePreviousMusic()
    {
        if (!hasPreviousMusic)
            return;

        hasPreviousMusic = false;
        musicSource.Stop();
        musicSource.clip = previousMusic;
        musicSource.loop = previousMusicLoops;

        if (previousMusic != null)
            musicSource.Play();
    }
    #endregion

    #region Settings
    /// <summary>
    /// Returns true when the music is now muted.
    /// </summary>
    public bool ToggleMuteMusic()
    {
        musicSource.mute = !musicSource.mute;
        return musicSource.mute;
    }

    /// <summary>
    /// Returns true when the sound effects are now muted.
    /// </summary>
    public bool ToggleMuteSFX()
    {
        fxSource.mute = !fxSource.mute;
        return fxSource.mute;
    }

    public float VolumeForSliderMusic()
    {
        return gameManager.gameLoader.GetMusicSourceVolume();
    }

    public float VolumeForSliderSFX()
    {
        return gameManager.gameLoader.GetSFXSourceVolume();
    }

    public void SetMusicVolumeFromSlider(float volume)
    {
        musicSource.volume = volume;
        gameManager.gameLoader.SetMasterMusic(volume);
    }

    public void SetSFXVolumeFromSlider(float volume)
    {
        fxSource.volume = volume;
        gameManager.gameLoader.SetMasterSFX(volume);
    }
    #endregion
}
