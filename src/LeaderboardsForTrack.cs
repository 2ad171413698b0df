/*
 * Server leaderboard JSON shapes: each track's top players and the players around the current one,
 * with all tracks gathered in one database object.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LeaderboardsForTrack
{
    public string Track;
    public List<BestScoreOnTrackWithRankPosition> BestTimeOnTrackTopPlayers;
    public List<BestScoreOnTrackWithRankPosition> BestTimeOnTrackPlayerSourandings;
}

[Serializable]
public class RankingRaceDatabase
{
    public List<LeaderboardsForTrack> LeaderboardsForTracks;
}
