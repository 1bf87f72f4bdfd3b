/// <summary>
/// Which way a reflector bounces the role: horizontal or vertical boundary.
/// </summary>
public enum ReflexType
{
    h,
    v,
}
