/// <summary>
/// Animator state names of the chest box; the names are used as they are.
/// </summary>
public enum BoxAnimType
{
    Ilde,
    Bron1,
    Open,
    Open2,
    Open3,
    Opening,
}
