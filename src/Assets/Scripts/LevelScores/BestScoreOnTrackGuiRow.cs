/*
 * Fills one leaderboard row from a ranked best-score record. The rank and nick go straight into
 * text fields, and the best-time string is split into minute, second and millisecond parts.
 * SetScoreRow applies the colour first through SetColor, while EnableRow and DisableRow toggle the
 * whole row object.
 */
using System.Linq;
using Assets.Scripts.LevelScores;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.LevelScores
{
    public class BestScoreOnTrackGuiRow : MonoBehaviour
    {
        public Text Ranking;
        public Text Name;
        public Text BestTimeMinutes;
        public Text BestTimeSeconds;
        public Text BestTimeMiliseconds;

        public Color CurrentPlayerRowColor;
        public Color OtherPlayerRowColor;

        public void SetScoreRow(BestScoreOnTrackWithRankPosition bestScoreOnTrack, Color color)
        {
            SetColor(color);

            Ranking.text = bestScoreOnTrack.Ranking.ToString();
            Name.text = bestScoreOnTrack.Nick;

            var formattedScore = bestScoreOnTrack.BestTime;

            // BestTime must hold at least three colon-separated fields, and parts 1 and 2 are
            // used; "00:01:23.4567" gives minutes "01" and seconds "23.4567". Fewer fields throw
            // IndexOutOfRangeException.
            var spliedBestScore = formattedScore.Split(':');
            var clearMinutes = spliedBestScore[1];
            var clearSeconds = spliedBestScore[2];


            var spliedSeconds = clearSeconds.Split('.');
            string clearMilliSeconds;

            if (spliedSeconds.Count() > 1)
            {
               // Keeps the first three fraction digits, so "4567" becomes "456"; a fraction
               // shorter than three characters throws ArgumentOutOfRangeException.
               clearMilliSeconds = spliedSeconds[1].Substring(0, 3);
            }
            else
            {
                clearMilliSeconds = "000";
            }

            clearSeconds = spliedSeconds[0];

            // Only BestTimeMinutes is checked, so the three time fields are treated as assigned
            // together or not at all.
            if (BestTimeMinutes != null)
            {
                BestTimeMinutes.text = clearMinutes;
                BestTimeSeconds.text = clearSeconds;
                BestTimeMiliseconds.text = clearMilliSeconds;
            }
        }

        public void SetColor(Color color)
        {
            Ranking.color = color;
            Name.color = color;

            if (BestTimeSeconds != null)
            {
                BestTimeMinutes.color = color;
                BestTimeSeconds.color = color;
                BestTimeMiliseconds.color = color;
            }
        }

        public void DisableRow()
        {
            gameObject.SetActive(false);
        }

        public void EnableRow()
        {
            gameObject.SetActive(true);
        }
    }
}
