/*
 * Shows one track's leaderboard rank with an ordinal suffix and an up or down arrow, and persists
 * the rank per track in PlayerInfoPrefs. UpdateRankOnView compares a new rank with the saved one
 * and stores the result. UpdateRankInfoForCurrentTrackOnView only reads what was saved for the
 * current track.
 */
using Assets._AGame;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

public class PlayerTrackRankingInMenu : MonoBehaviour
{
    public TrackInfo.TrackType TrackType;
    public Text Rank;
    public Text TH_postfix;
    public Image RankingArrow;
    public Sprite RankingArrowUp;
    public Sprite RankingArrowDown;

    public GameObject ActiveRankInfo;
    public GameObject UnActiveRankInfo;

    public MapImageInfoHelper[] mapImageInfoHelpers;
    public bool inRankingWindow;

    public void UpdateRankOnView(BestScoreOnTrackWithRankPosition playerRank)
    {
        RankInfo currentRankInfo = new RankInfo();

        //Rank
        currentRankInfo.Rank = playerRank.Ranking;

        // This is read before SetRankInfo below overwrites it, so the comparison uses the previous
        // result.
        var oldPlayerRank = PlayerInfoPrefs.GetRankInfo(TrackType.ToString()).Rank;

        if (PlayerInfoPrefs.HasRecordBeatenKey(TrackType.ToString()))
        {
            // Lower is better: with an old rank of 5, a new 3 or 5 shows the up arrow and a new 7
            // shows down. With no saved record key, the arrow is always up.
            currentRankInfo.wasRankBeaten = playerRank.Ranking <= oldPlayerRank; //Has Got Better Score
        }
        else
        {
            currentRankInfo.wasRankBeaten = true;
        }

        PlayerInfoPrefs.SetRankInfo(TrackType.ToString(), currentRankInfo);

        Rank.text = playerRank.Ranking.ToString();
        TH_postfix.text = GetPostfix(playerRank.Ranking);
        RankingArrow.sprite = currentRankInfo.wasRankBeaten ? RankingArrowUp : RankingArrowDown;

        UnActiveRankInfo.SetActive(false);
        ActiveRankInfo.SetActive(true);
    }

    public void UpdateRankInfoForCurrentTrackOnView()
    {
        HideRankInfo();
        var rankInfoOnCurrentTrack = PlayerInfoPrefs.GetRankInfo(PlayerInfoPrefs.CurrentTrack);

        Rank.text = rankInfoOnCurrentTrack.Rank.ToString();
        TH_postfix.text = GetPostfix(rankInfoOnCurrentTrack.Rank);
        RankingArrow.sprite = rankInfoOnCurrentTrack.wasRankBeaten ? RankingArrowUp : RankingArrowDown;

        // A saved rank of 0 means no rank yet, so the placeholder panel shows instead.
        // HideRankInfo runs first so only one panel is visible.
        if (rankInfoOnCurrentTrack.Rank != 0)
            ActiveRankInfo.SetActive(true);
        else UnActiveRankInfo.SetActive(true);
    }

    private void HideRankInfo()
    {
        ActiveRankInfo.SetActive(false);
        UnActiveRankInfo.SetActive(false);
    }

    private string GetPostfix(int rank)
    {
        // Ranks ending in 11 to 13 take "TH", so 11, 12 and 113 give TH. Otherwise the last digit
        // decides: 1 and 21 give ST, 22 gives ND, 103 gives RD, and 0 and 14 give TH.
        if (rank % 100 >= 11 && rank % 100 <= 13)
            return "TH";

        switch (rank%10)
        {
            case 1:
                return "ST";
            case 2:
                return "ND";
            case 3:
                return "RD";
            default:
                return "TH";
        }
    }
}
