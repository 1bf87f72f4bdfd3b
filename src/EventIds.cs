public enum EventIds
{
    OnStarChange = 21,         // int new star total
    OnLanguageChanged = 24,    // LanguageType
    SelectTheme = 29,          // ThemeType (CC_CHANGE_THEME)
}
