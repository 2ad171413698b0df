/*
 * Plays the car-point and car-unlocked clips through one AudioSource. Because the clip is swapped
 * before Play, starting one sound cuts off the other.
 */
using UnityEngine;
using Assets.Scripts;

public class AudioController : MonoBehaviour {

    public AudioSource AudioScource;

    [SerializeField]
    private AudioClip CarPointCollectedSound;

    [SerializeField]
    private AudioClip CarUnlockedSound;

    void Start()
    {
        // Lets these sounds play while AudioListener.volume is 0, which
        // GameController.ShowCarUnlockedWindow sets before playing the unlocked sound.
        AudioScource.ignoreListenerVolume = true;
    }

    public void PlayCarPointCollectedSound()
    {
        AudioScource.clip = CarPointCollectedSound;
        AudioScource.Play();
    }

    public void PlayCarUnlockedSound()
    {
        AudioScource.clip = CarUnlockedSound;
        AudioScource.Play();
    }
}
