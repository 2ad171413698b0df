/*
 * Describes a selectable track and shows or hides it. TrackType values run from 0 to 4, and their
 * names are the keys PlayerInfoPrefs uses for per-track records.
 */
using UnityEngine;

public class TrackInfo : MonoBehaviour
{
    public enum TrackType
    {
        Track01,
        Track02,
        Track03,
        Track04,
        Track05
    }

    public TrackType trackType;
    public string Name;
    public string Distance;
    public bool isAvailable;

    public Transform CameraPivot;
    public Transform ActiveRectPivot;

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Disactivate()
    {
        gameObject.SetActive(false);
    }
}
