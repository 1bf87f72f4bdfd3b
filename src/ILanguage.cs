/// <summary>
/// Views whose texts follow the language.
/// </summary>
public interface ILanguage
{
    void OnLanguageChange(LanguageType languageType);
}
