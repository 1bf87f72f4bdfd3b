/// <summary>
/// Two game types, STARUP and RESPAWN, valued 0 and 1 by default.
/// </summary>
public enum GameType
{
    STARUP,
    RESPAWN,
}
