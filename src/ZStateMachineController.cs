/*
 * Keeps states keyed by the name each one reports and switches between them: subclasses register
 * states, and ActiveState looks one up by name and calls its StateEnter, doing nothing when that
 * state is already the active one.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps the registered states by name and enters the one made active.
/// </summary>
public class ZStateMachineController
{
    private Dictionary<string, IZStateInterface> m_states = new Dictionary<string, IZStateInterface>();
    private IZStateInterface m_activeState;

    protected void StateMachineRegister(IZStateInterface state)
    {
        // A state whose name is already registered replaces the earlier one.
        m_states[state.GetName()] = state;
    }

    public T GetState<T>(string name) where T : class
    {
        IZStateInterface state;
        m_states.TryGetValue(name, out state);
        return state as T;
    }

    public void ActiveState(string name)
    {
        IZStateInterface state;
        if (!m_states.TryGetValue(name, out state))
        {
            UnityEngine.Debug.LogError("ZStateMachineController: no state " + name);
            return;
        }
        if (m_activeState == state)
        {
            return;
        }
        m_activeState = state;
        state.StateEnter();
    }
}
