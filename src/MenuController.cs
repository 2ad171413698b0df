/*
 * Drives the main menu. It moves between the track select, ranking, car select, game mode and
 * loading windows by subscribing to their button events, showing one window, hiding another and
 * pointing ScrollMenu at the new window's pivot. Both loading paths store the game mode in
 * PlayerInfoPrefs and call LoadGame after two seconds; LoadGame picks the scene from the chosen
 * track. Start wires the events, so it must run before any button is used.
 */
using System;
using Assets;
using Assets.Scripts;
using UnityEngine;

public class MenuController : MonoBehaviour
{   
    public SelectGameModeWindowController SelectGameModeWindowController;
    public SelectTrackWindowController SelectTrackWindowController;
    public RankingWindowController RankingWindowController;
    public LoadingWindowController LoadingWindowController;
    public LoadingWindowController LoadingWindowControllerOnFreePlay;
    public RateMessageBox RateMessageBoxController;
    public SelectCarWindowController SelectCarWindowController;

    public SmoothMovement ScrollMenu;

    private void Start()
    {
        // Time scale is reset to 1 so the Invoke delays below run at normal speed.
        Time.timeScale = 1;

        if (PlayerInfoPrefs.HasNameBeenChoosen() == false)
        {
            // A fresh GUID is made on each start until a name has been chosen.
            PlayerInfoPrefs.UniqueGuid = Guid.NewGuid().ToString();            
        }      
                
        SelectTrackWindowController.OnPlayButtonClicked += ShowRankingsWindow;
        SelectGameModeWindowController.OnRankingRaceButtonClicked += ShowSelectTrackWindow;

        RankingWindowController.OnBackButtonClicked += ShowSelectTrackWindowFromRankings;
        RankingWindowController.OnPlayButtonClicked += ShowLoadingWindowController;

        // SeeRanks is a one-shot flag: clearing it here means only this start opens straight on
        // the rankings. ShowRankingsWindow then hides the track window shown just before it.
        if (PlayerInfoPrefs.SeeRanks)
        {
            PlayerInfoPrefs.SeeRanks = false;

            ShowSelectTrackWindow();
            ShowRankingsWindow();
        }
        else ShowSelectTrackWindow();
    }   

    public void ShowRankingsWindowControllerFromSelectCar()
    {
        ScrollMenu.target = SelectTrackWindowController.ScrollPivotPosition;
        SelectCarWindowController.Hide();
        RankingWindowController.Show();
    }

    public void ShowSelectTrackWindow()
    {
        Debug.Log("trackwindow");
        SelectTrackWindowController.transform.position = SelectTrackWindowController.OnEnabledPosition.position;
        ScrollMenu.target = SelectTrackWindowController.ScrollPivotPosition;
        SelectTrackWindowController.Show();
        SelectGameModeWindowController.Hide();
    }

    public void ShowSelectCarWindow()
    {
        // Each handler is removed before it is added, so repeated calls leave exactly one
        // subscription; removing a handler that is not subscribed does nothing. Handlers from the
        // other flows are removed too, so Back returns to the rankings and Play starts a ranking
        // race.
        SelectCarWindowController.OnBackButtonClicked -= ShowGameModeWindow;
        SelectCarWindowController.OnBackButtonClicked -= ShowRankingsWindowControllerFromSelectCar;
        SelectCarWindowController.OnBackButtonClicked += ShowRankingsWindowControllerFromSelectCar;

        SelectCarWindowController.OnPlayButtonClicked -= ShowLoadingWindowControllerOnFreePlay;
        SelectCarWindowController.OnPlayButtonClicked -= ShowLoadingWindowController;
        SelectCarWindowController.OnPlayButtonClicked += ShowLoadingWindowController;

        // Free play from here goes through ShowFreePlayLoadingScreenFromRacingRace, which sets the
        // FreePlay mode itself.
        SelectCarWindowController.OnFreePlayButtonClicked -= ShowFreePlayLoadingScreenFromRacingRace;
        SelectCarWindowController.OnFreePlayButtonClicked += ShowFreePlayLoadingScreenFromRacingRace;
        SelectCarWindowController.OnFreePlayButtonClicked -= ShowLoadingWindowControllerOnFreePlay;

        SelectCarWindowController.transform.position = SelectCarWindowController.OnEnabledPosition.position;
        SelectCarWindowController.Show();
        RankingWindowController.Hide();

        ScrollMenu.target = SelectCarWindowController.ScrollPivotPosition;
    }

    public void ShowSelectTrackWindowFromRankings()
    {
        SelectTrackWindowController.Show();
        RankingWindowController.Hide();
    }

    public void ShowRankingsWindow()
    {   
        SelectTrackWindowController.Hide();

        RankingWindowController.Show();
    }

    public void ShowFreePlayLoadingScreenFromRacingRace()
    {
        PlayerInfoPrefs.GameMode = GameMode.FreePlay.ToString();
        // The free play window is placed at, and scrolled to, the ranking loading window's
        // position rather than its own.
        LoadingWindowControllerOnFreePlay.transform.position = LoadingWindowController.OnEnabledPosition.position;
        ScrollMenu.target = LoadingWindowController.ScrollPivotPosition;

        LoadingWindowControllerOnFreePlay.Show();

        // Invoke finds LoadGame by name, so renaming that method stops the scene load. The two
        // seconds let the loading window show first.
        Invoke("LoadGame", 2f);
    }

    public void ShowGameModeWindow()
    {
        ScrollMenu.target = SelectGameModeWindowController.ScrollPivotPosition;

        SelectGameModeWindowController.Show();
        SelectTrackWindowController.Hide();
        SelectCarWindowController.Hide();
    }

    public void ShowLoadingWindowController()
    {        
        PlayerInfoPrefs.GameMode = GameMode.RankingRace.ToString();
        LoadingWindowController.Show();
        LoadingWindowController.transform.position = LoadingWindowController.OnEnabledPosition.position;
        ScrollMenu.target = LoadingWindowController.ScrollPivotPosition;
        Invoke("LoadGame", 2f);
    }

    public void ShowLoadingWindowControllerOnFreePlay()
    {
        PlayerInfoPrefs.GameMode = GameMode.FreePlay.ToString();
        ScrollMenu.target = LoadingWindowControllerOnFreePlay.ScrollPivotPosition;
        LoadingWindowControllerOnFreePlay.Show();
        Invoke("LoadGame", 2f);
    }

    public void LoadGame()
    {
        // ChosenTrack is an int compared with the enum's values: below Track04 loads "Game", equal
        // to it loads "SnowMap", and a higher value loads no scene.
        if (PlayerInfoPrefs.ChosenTrack < (int)TrackInfo.TrackType.Track04)
        {
            Application.LoadLevel("Game");
        }
        else if (PlayerInfoPrefs.ChosenTrack == (int)TrackInfo.TrackType.Track04)
        {
            Application.LoadLevel("SnowMap");
        }        
    }

    private void HideAllWindows()
    {
        SelectTrackWindowController.Hide();
        SelectGameModeWindowController.Hide();
        LoadingWindowController.Hide();
    }
}
