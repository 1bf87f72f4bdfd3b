/// <summary>
/// Base kind of a cannon model (see ElementTools.CannonBaseType). Sub types 2 (moving) and 3
/// (rotating) are given by the cannon itself.
/// </summary>
public enum CannonDataType
{
    Fixed = 0,
    Rotate = 1,
}
