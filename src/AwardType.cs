/// <summary>
/// Reward kinds. The values are the type numbers of the design tables and the ids of Reward_Award;
/// Diamond, Piece, SpecailRole and EquipmentChest are other names of the same kinds.
/// </summary>
public enum AwardType
{
    Star = 1,
    Diamonds = 2,
    Diamond = Diamonds,
    Christmasmoney = 3,
    EquipmentChest = Christmasmoney,
    Rolepiece = 4,
    Piece = Rolepiece,
    Role = 5,
    SpecailRole = Role,
    Skin = 6,
    Tailing = 7,
    Shield = 8,
    DoubleIntegral = 9,
    RemoveAD = 10,
    Fatigue = 11,
    Prop = 12,
}
