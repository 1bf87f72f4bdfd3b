// Stands in for NGUI's Localization: no NGUI dictionary is shipped (the game has its own strings),
// so it keeps the chosen language and knows no languages.
public static class Localization
{
    private static string m_language = "English";

    public static string language
    {
        get { return m_language; }
        set { m_language = value; }
    }

    public static string[] knownLanguages
    {
        get { return null; }
    }
}
