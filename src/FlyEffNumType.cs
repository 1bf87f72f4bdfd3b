/// <summary>
/// The value is the number of flying copies.
/// </summary>
public enum FlyEffNumType
{
    Normal = 10,
}
