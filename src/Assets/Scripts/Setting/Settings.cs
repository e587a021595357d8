/*
 * Binds the music and effects sliders to the sound manager. OnEnable loads the current slider
 * positions, each slider callback plays a click and applies the new volume, and OnDisable saves
 * both volumes through gameLoader. CloseSettings returns to the Pause Panel and turns the controls
 * back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{

    public Slider musicSlider, sfxSlider;

    private float sfxVolume;
    private float musicVolume;

    private void OnEnable()
    {
        musicSlider.value = PrefabMonoSingleton<GameManager>.Instance.soundManager.VolumeForSliderMusic();
        sfxSlider.value = PrefabMonoSingleton<GameManager>.Instance.soundManager.VolumeForSliderSFX();
    }

    void OnDisable()
    {
        // Volumes are stored as fractions of the slider range: a value of 5 on a slider whose
        // maxValue is 10 saves 0.5.
        sfxVolume = sfxSlider.value / sfxSlider.maxValue;
        musicVolume = musicSlider.value / musicSlider.maxValue;
        PrefabMonoSingleton<GameManager>.Instance.gameLoader.SaveAudioSettings(sfxVolume, musicVolume);
    }


    public void MusicSlider(float value)
    {
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(UIAudio.General);

        // Negative input snaps the slider to 0. The volume below is read from the slider, not from
        // value.
        if (value < 0)
            musicSlider.value = 0;

        musicVolume = musicSlider.value / musicSlider.maxValue;
        PrefabMonoSingleton<GameManager>.Instance.soundManager.SetMusicVolumeFromSlider(musicVolume);
    }

    public void SFXSlider(float value)
    {
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(UIAudio.General);

        if (value < 0)
            sfxSlider.value = 0;

        sfxVolume = sfxSlider.value / sfxSlider.maxValue;
        PrefabMonoSingleton<GameManager>.Instance.soundManager.SetSFXVolumeFromSlider(sfxVolume);
    }

    public void CloseSettings()
    {
        PrefabMonoSingleton<GameManager>.Instance.soundManager.PlayFXSound(UIAudio.Negative);
        PanelManager.Instance.LoadPanel("Pause Panel");
        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));
    }
}
