/*
 * Serializable record of one track's best time, car type and track.
 */
using System;

namespace Assets._AGame.BestTimeOnTrackRankings.SingleRequest
{
    [Serializable]
    public class BestRaceInfo
    {
        public string CarType;
        public string BestTime;
        public string Track;
    }
}
