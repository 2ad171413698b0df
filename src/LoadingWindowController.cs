/*
 * A loading screen window whose background is set at start to the sprite that matches the stored
 * current track name.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class LoadingWindowController : WindowController
{
    public Transform ScrollPivotPosition;
    public Transform OnEnabledPosition;
    public Image BackgroundImage;

    public Sprite Track1Image;
    public Sprite Track2Image;
    public Sprite Track3Image;
    public Sprite Track4Image;

    public void Start()
    {
        // CurrentTrack is compared with the enum names, e.g. "Track02" picks Track2Image. Any
        // other value leaves the sprite set in the scene.
        if (PlayerInfoPrefs.CurrentTrack == TrackInfo.TrackType.Track01.ToString())
        {
            BackgroundImage.sprite = Track1Image;
        }
        else if (PlayerInfoPrefs.CurrentTrack == TrackInfo.TrackType.Track02.ToString())
        {
            BackgroundImage.sprite = Track2Image;
        }
        else if (PlayerInfoPrefs.CurrentTrack == TrackInfo.TrackType.Track03.ToString())
        {
            BackgroundImage.sprite = Track3Image;
        }
        else if (PlayerInfoPrefs.CurrentTrack == TrackInfo.TrackType.Track04.ToString())
        {
            BackgroundImage.sprite = Track4Image;
        }
    }
}
