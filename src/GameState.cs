/// <summary>
/// The in-game state. Entering it (when Loading has preloaded the assets) builds the
/// ZGameController and opens the main menu.
/// </summary>
public class GameState : IZStateInterface
{
    private ZGameController m_gameController;

    public ZGameController GetGameController
    {
        get { return m_gameController; }
    }

    public string GetName()
    {
        return StateNames.GAME;
    }

    public void StateEnter()
    {
        m_gameController = new ZGameController();
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
    }
}
