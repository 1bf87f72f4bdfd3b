/// <summary>
/// A state of ZStateMachineController, kept under its name.
/// </summary>
public interface IZStateInterface
{
    // state name (StateNames)
    string GetName();

    // the state became the active one
    void StateEnter();
}
