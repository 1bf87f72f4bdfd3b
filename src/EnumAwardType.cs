/// <summary>
/// Item_Award type numbers, as in AwardType.
/// </summary>
public enum EnumAwardType
{
    Roll_Piece = AwardType.Rolepiece,
}
