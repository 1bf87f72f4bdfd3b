/// <summary>
/// Languages; the value is saved in PlayerPrefs "CurrentLanguage", 0 being the default.
/// </summary>
public enum LanguageType
{
    ENGLISH = 0,
    CHINESE,
    ITALIAN,
    SPANISH,
    ARABIC,
    PORTUGUESE,
    GERMAN,
    RUSSIAN,
    JAPANESE,
    KOREAN,
    FRENCH,
    TRADITIONALCHINESE,
    Turkish,
    Hindi,
}
