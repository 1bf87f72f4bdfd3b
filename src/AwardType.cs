/// <summary>
/// Reward kinds. The values are the type numbers of the design tables and the ids of Reward_Award.
/// </summary>
public enum AwardType
{
    Star = 1,
    Diamonds = 2,
    Christmasmoney = 3,
    Rolepiece = 4,
    Role = 5,
    Skin = 6,
    Tailing = 7,
    Shield = 8,
    DoubleIntegral = 9,
    RemoveAD = 10,
    Fatigue = 11,
    Prop = 12,
}
