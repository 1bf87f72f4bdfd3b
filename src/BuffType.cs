/// <summary>
/// Buffs on the role. shield and Shield are two different buffs.
/// </summary>
public enum BuffType
{
    NON,
    doubleGold,
    doubleScore,
    shield,
    sprint,
    Line,
    NewCannon,
    SlowTime,
    JumpCannon1,
    JumpCannon3,
    Shield,
}
