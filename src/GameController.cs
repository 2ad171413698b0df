/*
 * Runs one race scene. Start shows the chosen track's map, places the motorbike at its spawn
 * transform and holds it at zero power. It then either enables the timer for a ranking race or
 * releases the bike at once in free play. RaceFinished compares the timer against the stored best
 * time, shows the new-record or no-record window, and saves only improvements. The remaining
 * methods pause or resume the game and load the menu or reload the game scene, resetting time
 * scale and listener volume where needed.
 */
using System;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using Assets.Scripts;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    public GameObject[] Maps;
    public GameObject Motorbike;
    public Transform[] MotorbikesTransform;
    public Assets.ExitWindowController ExitWindowController;
    public NoRecordWindowController NoRecordWindowController;
    public NewRecordWindowController NewRecordWindowController;
    public GameObject LoadingWindow;



    public TimerController TimerController;

    public Transform StartPosition;
    public DistanceCounter distanceCounter;

    public Image LoadingImage;
    public Sprite LoadingImageOnFreePlay;
    public Sprite LoadingImageOnRacingRace;

    /// <summary>
    /// Power applied to the bike by RaceStarted. Start sets the bike's power to 0, so it cannot
    /// move until RaceStarted runs.
    /// </summary>
    private float bikePower = 130;
    public GamePlayTimer GamePlayTimer;

    public InterstitialController InterstitialController;

    public bool isInDebugMode;

    private void Start()
    {
        for (int i = 0; i < Maps.Length; i++)
        {
            Maps[i].SetActive(false);
        }


        var currentTrack = PlayerInfoPrefs.ChosenTrack;
        // Track04 (enum value 3) reuses map and spawn index 0. Any other value indexes Maps and
        // MotorbikesTransform directly, so both arrays need an entry at that index.
        if (currentTrack == (int)TrackInfo.TrackType.Track04)
        {
            Maps[0].SetActive(true);
            Motorbike.transform.position = MotorbikesTransform[0].position;
            Motorbike.transform.rotation = MotorbikesTransform[0].rotation;
        }
        else
        {
            Maps[currentTrack].SetActive(true);
            Motorbike.transform.position = MotorbikesTransform[currentTrack].position;
            Motorbike.transform.rotation = MotorbikesTransform[currentTrack].rotation;
        }

        Motorbike.gameObject.GetComponent<BikeControl>().bikeSetting.bikePower = 0;

        if (PlayerInfoPrefs.GameMode == GameMode.RankingRace.ToString())
        {
            Motorbike.gameObject.GetComponent<BikeControl>().bikeSetting.bikePower = 0;
            
            TimerController.gameObject.SetActive(true);
        }
        else if (PlayerInfoPrefs.GameMode == GameMode.FreePlay.ToString())
        {
            RaceStarted();
        }
    }


    public void ShowExitWindow()
    {
        ExitWindowController.ShowExitWindow();
    }

    public void RaceFinished()
    {
        PlayerInfoPrefs.WasGamePlayed = true;

        if (PlayerInfoPrefs.WasCurrentTrackFinnished())
        {
            TimeSpan TrackTime = PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack();
            // Show runs before the save, so NewRecordWindowController still reads the old best as
            // the previous record. A tie counts as no record.
            if (TimerController.ellapsedTime < TrackTime)
            {
                NewRecordWindowController.Show(TimerController.ellapsedTime);
                PlayerInfoPrefs.SetBestRaceInfoOnCurrentTrack(TimerController.ellapsedTime);
            }
            else
            {

                NoRecordWindowController.Show(TimerController.ellapsedTime);
            }
        }
        else
        {
            // No earlier record exists, so any time is saved as the best.
            NewRecordWindowController.Show(TimerController.ellapsedTime);
            PlayerInfoPrefs.SetBestRaceInfoOnCurrentTrack(TimerController.ellapsedTime);
        }
    }

    public void AddCarPoint()
    {
        PlayerInfoPrefs.CarPointsCollected++;

        // Invoke finds the method by name, so renaming HideCarPointCollecedWindow silently breaks
        // this call.
        Invoke("HideCarPointCollecedWindow", 2f);
    }

    private void ShowCarUnlockedWindow()
    {
        // Pauses time and mutes the listener. The unlocked sound still plays because
        // AudioController's source ignores listener volume.
        Time.timeScale = 0;
        AudioListener.volume = 0;
        Game.AudioController.PlayCarUnlockedSound();
    }

    public void HideUnlockedCarWindowIfCarWasUnlocked()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    public void HideCarPointCollecedWindow()
    {
    }

    public void LoadRanks()
    {
        PlayerInfoPrefs.SeeRanks = true;
        SetProperLoadingImage();
        LoadingWindow.SetActive(true);
        Application.LoadLevel("Menu");
    }

    private void SetProperLoadingImage()
    {
        if (PlayerInfoPrefs.GameMode == GameMode.FreePlay.ToString())
            LoadingImage.sprite = LoadingImageOnFreePlay;
        else
        {
            LoadingImage.sprite = LoadingImageOnRacingRace;
        }

    }

    /// <summary>
    /// Time scale and listener volume persist across scene loads, so they are restored before
    /// leaving. SeeRanks is stored as false, the opposite of what LoadRanks stores.
    /// </summary>
    public void LoadMenu()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        PlayerInfoPrefs.SeeRanks = false;
        GamePlayTimer.RegisterPlayTime();
        SetProperLoadingImage();
        LoadingWindow.SetActive(true);
        Application.LoadLevel("Menu");
    }

    public void RaceStarted()
    {
        Motorbike.gameObject.GetComponent<BikeControl>().bikeSetting.bikePower = bikePower;
    }

    public void RestartGame()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }

    public void RestartGameInWindow()
    {
        Time.timeScale = 1;
        GamePlayTimer.RegisterPlayTime();
        Application.LoadLevel(Application.loadedLevelName);
    }

    private void InitPreviousBestTime()
    {
        // Stores a Track01 record one second slower than the current timer; for example, a timer
        // at 00:45 gives a stored best of 00:46.
        TimeSpan bestTimeSpan = TimerController.ellapsedTime + TimeSpan.FromSeconds(1);
        BestRaceInfo bestRaceInfo = new BestRaceInfo()
        {
            CarType = "Garrardo",
            BestTime = bestTimeSpan.ToString(),
            Track = TrackInfo.TrackType.Track01.ToString()
        };
        PlayerInfoPrefs.SetBestRaceInfo(bestRaceInfo);
    }
}
