public enum ZEventCode
{
    GameOver = 2,        // OverType
    Language_Set = 24,   // LanguageType
}
