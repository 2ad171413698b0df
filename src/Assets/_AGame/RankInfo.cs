/*
 * Pairs a track rank with whether that rank was beaten.
 */
namespace Assets._AGame
{
    public class RankInfo
    {
        public int Rank;
        public bool wasRankBeaten;
    }
}
