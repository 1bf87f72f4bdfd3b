/// <summary>
/// Three match kinds; NoramlGame comes first, so it has the value 0.
/// </summary>
public enum MatchType
{
    NoramlGame,
    Infinite,
    Level,
}
