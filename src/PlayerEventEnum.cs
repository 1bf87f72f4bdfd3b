/// <summary>
/// ZEventManager ids of the player's events, beyond those of ZEventType.
/// </summary>
public enum PlayerEventEnum
{
    RefreshSpeed = 36,     // float
}
