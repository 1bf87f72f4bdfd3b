public enum UIEventID
{
    LangaugeChange = 24,   // LanguageType
}
