/*
 * Runs the track-selection screen. Start and Show find the track whose type name matches
 * PlayerInfoPrefs.CurrentTrack, and NextTrack and PreviusTrack step through Tracks by enum value,
 * saving each newly shown track. ChangeTrackInfo copies the track's type, name and distance into
 * this window's labels and the ranks window's labels, and retargets the camera and active-rect
 * movers. Hide parks the camera at a fixed transform.
 */
using System.Linq;
using Assets;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class SelectTrackWindowController : WindowController
{
    public event ButtonClickedDelegate OnPlayButtonClicked;
    public event ButtonClickedDelegate OnBackButtonClicked;

    public TrackInfo[] Tracks;

    public GameObject[] BuyTrackPopUp;
    public GameObject BuyNoAdsPopUp;

    public TrackInfo CurrentTrack;

    public Transform ScrollPivotPosition;
    public Transform OnEnabledPosition;

    public SlideAppearPanel TopPanel;
    public SlideAppearPanel BottomPanel;

    public SmoothMovement SmoothCameraMovement;
    public SmoothMovement SmoothActiveRectMovement;

    public Transform CameraPositionOnHide;

    public Text TrackType;
    public Text TrackName;
    public Text TrackDistance;

    public Text TrackTypeInRanksWindow;
    public Text TrackNameInRanksWindow;
    public Text TrackDistanceInRanksWindow;
    
    public void PlayButtonClicked()
    {
        // ChosenTrack stores the enum's integer, while CurrentTrack stores its name string.
        PlayerInfoPrefs.ChosenTrack = (int)CurrentTrack.trackType;
        // Raised without a null check, so a subscriber must be attached.
        OnPlayButtonClicked();
    }

    public void BackButtonClicked()
    {
        OnBackButtonClicked();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        TopPanel.Show();
        BottomPanel.Show();

        // The saved track is looked up again on every Show; First throws if no track's type name
        // matches.
        CurrentTrack = Tracks.First(track => track.trackType.ToString() == PlayerInfoPrefs.CurrentTrack);

        SmoothCameraMovement.target = CurrentTrack.CameraPivot;
        ChangeTrackInfo();
    }

    public void Hide()
    {
        TopPanel.Hide();
        BottomPanel.Hide();
        SmoothCameraMovement.target = CameraPositionOnHide;
    }

    void Start()
    {
        // Only the active rect is retargeted here; the labels and camera wait for Show or a step.
        CurrentTrack = Tracks.First(track => track.trackType.ToString() == PlayerInfoPrefs.CurrentTrack);
        CurrentTrack.Activate();

        SmoothActiveRectMovement.target = CurrentTrack.ActiveRectPivot;
    }

    public void NextTrack()
    {
        if (CurrentTrack.trackType != Tracks.Last().trackType)
        {
            CurrentTrack.Disactivate();
            CurrentTrack = GetNextTrack();
            PlayerInfoPrefs.CurrentTrack = CurrentTrack.trackType.ToString();
            CurrentTrack.Activate();

            ChangeTrackInfo();
        }
    }

    public void PreviusTrack()
    {
        if (CurrentTrack.trackType != Tracks.First().trackType)
        {
            CurrentTrack.Disactivate();
            CurrentTrack = GetPrevTrack();
            PlayerInfoPrefs.CurrentTrack = CurrentTrack.trackType.ToString();
            CurrentTrack.Activate();

            ChangeTrackInfo();
        }
    }

    public void ShowBuyTrackPopUp()
    {
        // Compares the GameObject name, not the Name field; Track02 to Track04 open pop-ups 0 to
        // 2, and any other name opens none.
        if (CurrentTrack.name == "Track02")
        {
            BuyTrackPopUp[0].SetActive(true);
        }
        else if (CurrentTrack.name == "Track03")
        {
            BuyTrackPopUp[1].SetActive(true);
        }
        else if (CurrentTrack.name == "Track04")
        {
            BuyTrackPopUp[2].SetActive(true);
        }
    }

    public void ShowBuyNoAdsPopUp()
    {
        BuyNoAdsPopUp.SetActive(true);
    }

    public void ClosePopUp()
    {
        for (var i = 0; i < BuyTrackPopUp.Length; i++)
        {
            BuyTrackPopUp[i].SetActive(false);
        }
        BuyNoAdsPopUp.SetActive(false);
    }

    void ChangeTrackInfo()
    {
        // The chained assignment gives both windows the same text.
        TrackType.text = TrackTypeInRanksWindow.text = CurrentTrack.trackType.ToString();
        TrackName.text = TrackNameInRanksWindow.text = CurrentTrack.Name;
        TrackDistance.text = TrackDistanceInRanksWindow.text = CurrentTrack.Distance;

        SmoothCameraMovement.target = CurrentTrack.CameraPivot;
        SmoothActiveRectMovement.target = CurrentTrack.ActiveRectPivot;
    }

    TrackInfo GetNextTrack()
    {
        // Relies on Tracks being ordered so that element i has trackType i, as for cars.
        return Tracks[(int)CurrentTrack.trackType + 1];
    }

    TrackInfo GetPrevTrack()
    {
        return Tracks[(int)CurrentTrack.trackType - 1];
    }
}
