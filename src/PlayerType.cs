/// <summary>
/// States of the role; the payload of ZEventManager event CC_REFRESH_PLAYERTYPE.
/// </summary>
public enum PlayerType
{
    None = 0,
    Normal,
    LOAD,
    EMISSION,
    EMISSIONSmall,
    JumpEmission,
    Jump3Emission,
    CombosReady,
    CombosReach,
    CombosClose,
    CombosChest,
    ReadyReflex,
    RocketReady,
    RocketStay,
    RocketExit,
    BOSS,
    DEATH,
    Death_By_PoisonGas,
}
