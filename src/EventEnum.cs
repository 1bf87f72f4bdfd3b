/// <summary>
/// Cannon events: a ZEventManager id, and the EventRegistrar ids a cannon handles.
/// </summary>
public enum EventEnum
{
    PlayerEnterCannon = 4,   // ZSBoomAbstract (CC_REFRESH_CURRENTCANNON)
    PlayerEMISSION = EventNameList.e_PlayerEMISSION,
    ArriveLadderTarget = EventNameList.e_ArriveLadderTarget,
}
