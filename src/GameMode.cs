/// <summary>
/// The two race modes: a ranked race or free play.
/// </summary>
public enum GameMode
{
    RankingRace,
    FreePlay
}
