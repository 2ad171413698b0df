/*
 * Talks to the rankings server and fills the leaderboard rows. Start posts the player's guid, nick
 * and best times as UTF-8 JSON; the reply replaces RankingRaceDatabase, the player's own entries
 * go to the rank display, and the current track's lists fill the rows.
 * DisplayLeaderboardForCurrenetTrack can be called again without a request to redraw for another
 * track. Deleting posts the guid alone and reports the outcome to the delete progress window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using Assets.Scripts;
using Assets.Scripts.LevelScores;
using BestHTTP;
using UnityEngine;

public class LeaderboardsWindowController : MonoBehaviour
{
    public string RankingServerUrl;

    public BestScoreOnTrackGuiRow[] TopPlayersRows;
    public BestScoreOnTrackGuiRow[] PlayerSurroundingsRows;

    public PlayerRanksDisplayController PlayerRanksDisplayController;
    public DeleteAccountInProgressController DeleteAccountInProgressController;

    /// <summary>
    /// LeaderboardsForTracks starts null, so a redraw before any reply disables every row.
    /// </summary>
    public RankingRaceDatabase RankingRaceDatabase = new RankingRaceDatabase();

    void Start()
    {
        RankingRequest rankingRequest = new RankingRequest()
        {
            UniqueGuid = PlayerInfoPrefs.UniqueGuid,
            Nick = PlayerInfoPrefs.Nick,
            BestTimes = PlayerInfoPrefs.GetBestTimeOnTracks()
        };
        SendRequest("rankings", rankingRequest, OnRankingsReceived);
    }

    private void OnRankingsReceived(HTTPRequest request, HTTPResponse response)
    {
        // When there is no response or the request fails, the old data and rows are kept and only
        // a log line is written.
        if (response == null || !response.IsSuccess)
        {
            Debug.Log(DebugLogger.ErrorMessage("Rankings were not received"));
            return;
        }

        RankingRaceDatabase = JsonUtility.FromJson<RankingRaceDatabase>(response.DataAsText);

        var playerRankPositions = new Dictionary<string, BestScoreOnTrackWithRankPosition>();
        foreach (var leaderboardsForTrack in RankingRaceDatabase.LeaderboardsForTracks)
        {
            // The player's own entry is looked up only in the nearby-players list, keyed by track
            // name; tracks where the player is missing get no key, and if a track name repeats,
            // its later entry wins.
            var playerScore = leaderboardsForTrack.BestTimeOnTrackPlayerSourandings.Find(score => score.UniqueGuid == PlayerInfoPrefs.UniqueGuid);
            if (playerScore != null)
            {
                playerRankPositions[leaderboardsForTrack.Track] = playerScore;
            }
        }

        PlayerRanksDisplayController.UpdatePlayerRanksInfo(playerRankPositions);
        DisplayLeaderboardForCurrenetTrack();
    }

    public void DisplayLeaderboardForCurrenetTrack()
    {
        LeaderboardsForTrack leaderboardsForTrack = null;
        if (RankingRaceDatabase.LeaderboardsForTracks != null)
        {
            // If no track matches PlayerInfoPrefs.CurrentTrack, null goes on to FillRows and both
            // lists end up fully disabled.
            leaderboardsForTrack = RankingRaceDatabase.LeaderboardsForTracks.Find(l => l.Track == PlayerInfoPrefs.CurrentTrack);
        }

        FillRows(TopPlayersRows, leaderboardsForTrack == null ? null : leaderboardsForTrack.BestTimeOnTrackTopPlayers);
        FillRows(PlayerSurroundingsRows, leaderboardsForTrack == null ? null : leaderboardsForTrack.BestTimeOnTrackPlayerSourandings);
    }

    private void FillRows(BestScoreOnTrackGuiRow[] rows, List<BestScoreOnTrackWithRankPosition> scores)
    {
        for (int i = 0; i < rows.Length; i++)
        {
            // Rows beyond the scores are disabled and scores beyond the rows are dropped: with
            // five rows and three scores, rows 0 to 2 are filled and rows 3 and 4 are hidden.
            if (scores != null && i < scores.Count)
            {
                bool isCurrentPlayer = scores[i].UniqueGuid == PlayerInfoPrefs.UniqueGuid;
                rows[i].SetScoreRow(scores[i], isCurrentPlayer ? rows[i].CurrentPlayerRowColor : rows[i].OtherPlayerRowColor);
                rows[i].EnableRow();
            }
            else
            {
                rows[i].DisableRow();
            }
        }
    }

    public void DeleteAccountClicked()
    {
        // Only the guid is sent; any missing or failed response counts as an unsuccessful delete.
        RankingRequest deleteRequest = new RankingRequest() { UniqueGuid = PlayerInfoPrefs.UniqueGuid };
        SendRequest("delete", deleteRequest, (request, response) =>
        {
            if (response != null && response.IsSuccess)
                DeleteAccountInProgressController.ShowDeleteSuccessfulMessage();
            else
                DeleteAccountInProgressController.ShowDeleteUnsuccessfulMessage();
        });
    }

    private void SendRequest(string path, RankingRequest body, OnRequestFinishedDelegate onFinished)
    {
        // The path is joined to the base with a slash, so a base of X becomes X/rankings or
        // X/delete, and the callback receives the result.
        HTTPRequest request = new HTTPRequest(new Uri(RankingServerUrl + "/" + path), HTTPMethods.Post, onFinished);
        request.RawData = Encoding.UTF8.GetBytes(JsonUtility.ToJson(body));
        request.Send();
    }
}
