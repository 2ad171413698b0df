/*
 * Keeps a slider, AudioListener.volume and GameInfo.SoundVolume in step, loading the stored value
 * at start and writing back every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeAdjuster : MonoBehaviour 
{
    public Slider SoundVolumeSlider;
    public float SoundVolume;

    void Start()
    {
        SoundVolume = GameInfo.SoundVolume;
        SoundVolumeSlider.value = SoundVolume;
        UpdateSoundVolume();

        SoundVolumeSlider.onValueChanged.AddListener(delegate {UpdateSoundVolume();});    
    }

    void UpdateSoundVolume()
    {
        SoundVolume = SoundVolumeSlider.value;
        AudioListener.volume = SoundVolume;
        GameInfo.SoundVolume = SoundVolume;
    }
}
