/// <summary>
/// How a run ended; the payload of ZEventManager event CC_REFRESH_OVERTYPE.
/// </summary>
public enum OverType
{
    Normal,
    CRASH_OVER,
    DELAY_OVER,
}
