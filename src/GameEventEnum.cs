/// <summary>
/// EventRegistrar ids a cannon handles.
/// </summary>
public enum GameEventEnum
{
    RefreshSafeAnimation = EventNameList.On_RefreshSafeAnimation,
    RefreshSpeedSlow = EventNameList.On_Refresh_SpeedSlow,
}
