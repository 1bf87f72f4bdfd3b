/// <summary>
/// Three fly effect kinds, Star, Diamon and Coin, valued 0 to 2 by default.
/// </summary>
public enum FlyEffType
{
    Star,
    Diamon,
    Coin,
}
