public enum LanguageEvent
{
    LANGUAEG_CHANGE = 24,   // LanguageType
}
