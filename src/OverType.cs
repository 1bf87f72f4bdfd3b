/// <summary>
/// How a run ended; the payload of ZEventManager id 2.
/// </summary>
public enum OverType
{
    Normal,
    CRASH_OVER,
    DELAY_OVER,
}
