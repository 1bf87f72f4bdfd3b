/// <summary>
/// Ladder result; saved as an int, -1 being no result.
/// </summary>
public enum LadderReportType
{
    Up = 0,
    Stay = 1,
    Down = 2,
}
