/// <summary>
/// ZEventManager ids of the main view's events. Most are ZEventType ids under another name.
/// </summary>
public enum EventConst
{
    EVENT_SINGLEBEGIN = 1,              // GameType: a run starts (CC_REFRESH_GAMETYPE)
    EVENT_PLAYERSHOW = 3,               // PlayerType (CC_REFRESH_PLAYERTYPE)
    EVEMT_USELOCKROLE = 15,             // int role id (CC_REFRESH_UNLOCK)
    EVEMT_UNLOCKEND = 17,               // Gift_Sheet1, role unlocked (CC_SHOW_UNLOCKED)
    EVENT_OPENMAINVIEW = 18,            // Gift_Sheet1, role locked (CC_SHOW_LOCKED)
    EVENT_RESPAWN = 21,                 // int new star total (CC_REFRESH_STARCOUNT)
    EVENT_FIRSTPlAY = 22,               // Gift_Sheet1, role can be unlocked (CC_SHOW_NEXTUNLOCKED_ROLE)
    EVENT_ALLRETRY = 23,                // null, start playing (CC_START_GAME)
    EVENT_ALLLANGUAGE = 24,             // LanguageType (CC_REFRESH_LANGUAGE)
    SHOP_COMPLETE_ViewVideo = 26,       // int star total after a video (CC_REFRESH_VIDEOGETSTAR)
    EVEMT_UNDERLOAD = 34,               // null, the main view leaves its lock state
    EVEMT_CHANGEMAINMENUALPHA = 35,
}
