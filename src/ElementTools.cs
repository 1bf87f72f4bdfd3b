using System.Collections.Generic;

/// <summary>
/// Map element helpers.
/// </summary>
public static class ElementTools
{
    // base kind of each cannon model, keyed by the name of the cannon's SkinnedMeshRenderer object
    public static Dictionary<string, CannonDataType> CannonBaseType = new Dictionary<string, CannonDataType>
    {
        { "Cannon_Fixed", CannonDataType.Fixed },
        { "Cannon_Rotate", CannonDataType.Rotate },
    };
}
