/// <summary>
/// ZEventManager ids of the main view's own events, beyond those of ZEventType.
/// </summary>
public enum EventConst
{
    EVEMT_UNDERLOAD = 34,               // null, the main view leaves its lock state
    EVEMT_CHANGEMAINMENUALPHA = 35,
}
