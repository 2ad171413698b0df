/*
 * Marks a GameObject with a track type chosen in the Inspector.
 */
using UnityEngine;

public class MapImageInfoHelper : MonoBehaviour
{    
    public TrackInfo.TrackType TrackType;
}
