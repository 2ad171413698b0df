/*
 * The ranking window. Show opens either the top and bottom panels or, for a player without a name,
 * the name panel; it then refreshes the leaderboard and the player's rank for the current track.
 * Other methods swap slide panels for the profile, name change and account deletion screens. Play
 * and Back clicks are passed on as events that MenuController subscribes to. After a name is
 * chosen, the player's entries in the cached leaderboards are renamed locally and redrawn.
 */
using System.Collections.Generic;
using Assets;
using Assets.Scripts;
using UnityEngine;

public class RankingWindowController : WindowController
{    
    public LeaderboardsWindowController LeaderboardsWindowController;
    public ChooseNameWindowController ChooseNameWindowController;

    //Panels
    public SlideAppearPanel TopPanel;
    public SlideAppearPanel BottomPanel;
    public SlideAppearPanel NameChangePanel;
    public SlideAppearPanel PlayerProfilePanel;
    public SlideAppearPanel AccountDeletePanel;
    public SlideAppearPanel AccountDeleteInProgressPanel;
    //Ranking Form
    public PlayerTrackRankingInMenu playerRankInfoInRankingWindow;
    public GameObject BlackBackGround;

    public event ButtonClickedDelegate OnPlayButtonClicked;
    public event ButtonClickedDelegate OnBackButtonClicked;

    public void PlayButtonClicked()
    {
        OnPlayButtonClicked();
    }

    public void BackButtonClicked()
    {
        OnBackButtonClicked();
    }      

    void Start()
    {
        // Subscribed in Start, so saving a name closes the name panel and updates the cached
        // entries.
        ChooseNameWindowController.OnNameChosen += HideNameChangePanel;
    }

    public void Show()
    {
        gameObject.SetActive(true);

        if (PlayerInfoPrefs.HasNameBeenChoosen())
        {
            TopPanel.Show();
            BottomPanel.Show();
        }
        else
        {
            NameChangePanel.Show();
            // Focus goes to the input so a new player can type at once.
            NameChangePanel.GetComponent<ChooseNameWindowController>().FocuseOnInput();
        }

        BlackBackGround.SetActive(true);

        LeaderboardsWindowController.DisplayLeaderboardForCurrenetTrack();

        playerRankInfoInRankingWindow.UpdateRankInfoForCurrentTrackOnView();
    }

    #region Change Name Panel Control

    public void ShowPlayerProfilePanel()
    {
        TopPanel.Hide();
        BottomPanel.Hide();
        PlayerProfilePanel.Show();

    }

    public void HidePlayerProfilePanel()
    {
        PlayerProfilePanel.Hide();
        TopPanel.Show();
        BottomPanel.Show();
    }

    public void ShowNameChangePanel()
    {
        NameChangePanel.GetComponent<ChooseNameWindowController>().FocuseOnInput();
        PlayerProfilePanel.Hide();
        NameChangePanel.Show();
    }

    public void HideNameChangePanel()
    {
        NameChangePanel.Hide();
        TopPanel.Show();
        BottomPanel.Show();

        UpdateLeaderboardWithNewNick();
    }

    private void UpdateLeaderboardWithNewNick()
    {        
        // Without downloaded leaderboards there is nothing to rename, so the method does nothing.
        if (LeaderboardsWindowController.RankingRaceDatabase.LeaderboardsForTracks != null)
        {
            // Entries are matched by UniqueGuid, not by the old nick, so every score of this
            // player on every track gets the new nick. This covers both the surrounding-player
            // list and the top-player list.
            List<LeaderboardsForTrack> filterMapsWithPlayerScores = LeaderboardsWindowController.RankingRaceDatabase.LeaderboardsForTracks.FindAll(g => g.BestTimeOnTrackPlayerSourandings != null);
            filterMapsWithPlayerScores.ForEach(leaderboardsForTrack =>
            {
                leaderboardsForTrack.BestTimeOnTrackPlayerSourandings
                    .FindAll(bestScoreOnTrack => bestScoreOnTrack.UniqueGuid == PlayerInfoPrefs.UniqueGuid)
                    .ForEach(currentPlayerScore => currentPlayerScore.Nick = PlayerInfoPrefs.Nick);
            });

            LeaderboardsWindowController.RankingRaceDatabase.LeaderboardsForTracks.ForEach(leaderboardsForTrack =>
            {
                leaderboardsForTrack.BestTimeOnTrackTopPlayers
                   .FindAll(bestScoreOnTrack => bestScoreOnTrack.UniqueGuid == PlayerInfoPrefs.UniqueGuid)
                   .ForEach(currentPlayerScore => currentPlayerScore.Nick = PlayerInfoPrefs.Nick);
            });

            LeaderboardsWindowController.DisplayLeaderboardForCurrenetTrack();
        }
    }

    #endregion

    #region Player Rank Info

    public void ShowAccountDeletePanel()
    {
        PlayerProfilePanel.Hide();
        AccountDeletePanel.Show();
    }

    public void HideAccountDeletePanel()
    {
        AccountDeletePanel.Hide();
        PlayerProfilePanel.Show();
    }

    public void ShowAccountDeleteInProgressPanel()
    {
        // The deletion request is started before the progress panel appears.
        LeaderboardsWindowController.DeleteAccountClicked();
        AccountDeletePanel.Hide();
        AccountDeleteInProgressPanel.Show();
    }

    #endregion

    public void Hide()
    {
        TopPanel.Hide();
        BottomPanel.Hide();
        // This closes the top and bottom panels and the dark backdrop; the GameObject activated by
        // Show stays active.
        BlackBackGround.SetActive(false);
    }
}
