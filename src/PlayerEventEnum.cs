/// <summary>
/// Player events: ZEventManager ids, and the EventRegistrar ids a cannon handles.
/// </summary>
public enum PlayerEventEnum
{
    ConfirmSetting = 28,   // ZSBoomAbstract the role entered (CC_Refresh_ArriveCannon)
    RefreshSpeed = 36,     // float
    OnPlayerDeath = EventNameList.OnPlayerDeath,
    PausePlayer = EventNameList.e_PausePlayer,
    PauseCannon = EventNameList.On_PauseCannon,
}
