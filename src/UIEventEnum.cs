public enum UIEventEnum
{
    QuitGame = 2,   // OverType (CC_REFRESH_OVERTYPE)
}
