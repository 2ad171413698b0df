using System;
using System.Collections.Generic;

namespace Assets._AGame.BestTimeOnTrackRankings.SingleRequest
{
    /// <summary>
    /// Sent to the rankings server: the player and the best times, answered with the rankings of every track.
    /// </summary>
    [Serializable]
    public class RankingRequest
    {
        public string UniqueGuid;
        public string Nick;
        public List<BestRaceInfo> BestTimes;
    }
}
