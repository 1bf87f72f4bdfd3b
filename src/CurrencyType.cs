/// <summary>
/// Currencies; the values follow AwardType.
/// </summary>
public enum CurrencyType
{
    star = AwardType.Star,
    Diamonds = AwardType.Diamonds,
    Christmas = AwardType.Christmasmoney,
    Rolepiece = AwardType.Rolepiece,
    Role = AwardType.Role,
    fatiguePoint = AwardType.Fatigue,
}
