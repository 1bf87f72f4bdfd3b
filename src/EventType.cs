/// <summary>
/// ZEventManager ids, as int constants because some callers pass them uncast. Global, so that it
/// wins over UnityEngine.EventType in files that use UnityEngine.
/// </summary>
public static class EventType
{
    public const int EventType_IsUsingGift = 17;       // = EventConst.EVEMT_UNLOCKEND
    public const int EventType_CancelUsingGift = 18;   // = EventConst.EVENT_OPENMAINVIEW
    public const int AddStar = 21;                     // int new star total
    public const int EventType_FirstUnlockGift = 22;   // = EventConst.EVENT_FIRSTPlAY
    public const int PLAY_GAME = 23;                   // = EventConst.EVENT_ALLRETRY
    public const int CHANGE_LANGUAGE = 24;             // LanguageType
    public const int CHANGE_MUSIC = 25;                // bool audio on
    public const int AddCostume = 27;                  // int skin id (CC_REFRESH_UNLOCKAnyway)
    public const int AddDiamond = 31;                  // int new diamond total
}
