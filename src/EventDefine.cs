public enum EventDefine
{
    OnLanguageChanged = 24,   // LanguageType
}
