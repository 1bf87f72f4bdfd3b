public enum EventId
{
    eventRaceLanguageChange = 24,   // LanguageType
}
