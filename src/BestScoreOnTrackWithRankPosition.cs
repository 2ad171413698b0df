/*
 * One leaderboard entry from the server: position, nick, time, player guid.
 */
using System;

[Serializable]
public class BestScoreOnTrackWithRankPosition
{
    public int Ranking;
    public string Nick;
    public string BestTime;
    public string UniqueGuid;
}
