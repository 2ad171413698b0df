/*
 * Holds a track's type, start position and sky camera, and shows or hides the track by toggling
 * its GameObject.
 */
using UnityEngine;

public class TrackInGameInfo : MonoBehaviour
{
    public TrackInfo.TrackType trackType;
    public Transform RaceStartingPosition;
    public GameObject TrackSkyCamera;

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Disactivate()
    {
        gameObject.SetActive(false);
    }
}
