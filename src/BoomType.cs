/// <summary>
/// State of a cannon: empty, holding the role, launching it.
/// </summary>
public enum BoomType
{
    EMPTY_TYPE,
    FULL_TYPE,
    LAUNCH_TYPE,
}
