/// <summary>
/// Camera size cases; the _Player values are separate from ENLARGE and NARROW.
/// </summary>
public enum CameraSizeType
{
    START,
    OVER,
    ENLARGE,
    NARROW,
    ENLARGE_Player,
    NARROW_Player,
}
