/// <summary>
/// Daily things; a member's name is the prefs key of the day it last happened.
/// </summary>
public enum NewDay
{
    VideoRespawnDay,
}
