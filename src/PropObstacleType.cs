/// <summary>
/// Names six prop and obstacle kinds, from star through Line.
/// </summary>
public enum PropObstacleType
{
    star,
    doubleStar,
    doubleScore,
    shiled,
    sprint,
    Line,
}
