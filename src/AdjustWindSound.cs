/*
 * Sets a wind sound's volume and pitch from the bike's squared speed each frame, holding volume at
 * 0.1 while airborne when Ground is set.
 */
using UnityEngine;

public class AdjustWindSound : MonoBehaviour {
    public Rigidbody motorbike;
    AudioSource _audioSource;
    BikeControl _bikeControl;
    public bool Ground;

    public float startVolume = 0.05f;
    public float startPitch = 0.8f;

    public float speedVolumeDevider = 50;
    public float speedPitchDevider = 70;

    void Start () {
        _audioSource = GetComponent<AudioSource> ();
        _bikeControl = motorbike.GetComponent<BikeControl> ();
    }
    
    void Update () {
        if (Ground && !_bikeControl.grounded) {
            _audioSource.volume = 0.1f;
        } else {

            // With the defaults, speed 10 gives volume 0.05 + 100/2500 = 0.09 and pitch 0.8 +
            // 100/4900 ≈ 0.82.
            _audioSource.volume = startVolume + motorbike.velocity.sqrMagnitude / (speedVolumeDevider * speedVolumeDevider);
            _audioSource.pitch = startPitch + motorbike.velocity.sqrMagnitude / (speedPitchDevider * speedPitchDevider);
        }
    }
}
