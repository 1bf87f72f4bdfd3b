/// <summary>
/// Turntable_table type numbers, as in AwardType.
/// </summary>
public enum Turntable_Type
{
    Part = AwardType.Rolepiece,
    Ball = AwardType.Prop,
}
