/// <summary>
/// Names of the game's states.
/// </summary>
public static class StateNames
{
    public const string GAME = "GameState";
}
