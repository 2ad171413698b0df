/*
 * Passes fresh rank results to each track's rank view, then refreshes the ranking window's view
 * for the current track.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerRanksDisplayController : MonoBehaviour
{
    public PlayerTrackRankingInMenu[] playerTrackRankingsInMenu;
    public PlayerTrackRankingInMenu playerTrackRankingInMenuInRankingWindow;

    public void UpdatePlayerRanksInfo(Dictionary<string, BestScoreOnTrackWithRankPosition> playerRankPosistions)
    {
        foreach (var track in playerTrackRankingsInMenu)
        {
            // Keys are TrackType names. A track missing from the results keeps what it showed
            // before.
            if (playerRankPosistions.ContainsKey(track.TrackType.ToString()))
            {           
                track.UpdateRankOnView(playerRankPosistions[track.TrackType.ToString()]);
            }
        }

        // Runs after the loop so it reads the ranks just saved by UpdateRankOnView.
        playerTrackRankingInMenuInRankingWindow.UpdateRankInfoForCurrentTrackOnView(); 
    }
}
