/// <summary>
/// Kinds of map element.
/// </summary>
public enum ElementObjectType
{
    BackGround,
    Cannon,
    Obstacle,
    Group,
}
