/// <summary>
/// Direction of a drag, with Null for none.
/// </summary>
public enum DragDirection
{
    Null,
    Up,
    Down,
    Left,
    Right,
}
