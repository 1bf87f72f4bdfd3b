using System;
using System.Collections.Generic;

/// <summary>
/// Event bus by EventNameList id with object payloads. Invocation is synchronous, in the order the
/// listeners were added, over a copy of the list, so listeners may add or remove listeners. A null
/// listener may be added and removed; it is skipped. The EventRegistrar objects registered for the
/// id are called after the listeners.
/// </summary>
public class EventDispatcher
{
    private static EventDispatcher m_instance;

    private Dictionary<int, List<Action<object>>> m_listeners = new Dictionary<int, List<Action<object>>>();

    public static EventDispatcher Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EventDispatcher();
            }
            return m_instance;
        }
    }

    public void AddListenerTrigger(int eventId, Action<object> listener)
    {
        List<Action<object>> listeners;
        if (!m_listeners.TryGetValue(eventId, out listeners))
        {
            listeners = new List<Action<object>>();
            m_listeners.Add(eventId, listeners);
        }
        listeners.Add(listener);
    }

    public void RemoveListenerTrigger(int eventId, Action<object> listener)
    {
        List<Action<object>> listeners;
        if (m_listeners.TryGetValue(eventId, out listeners))
        {
            listeners.Remove(listener);
        }
    }

    public void InvokeTrigger(int eventId, object data = null)
    {
        List<Action<object>> listeners;
        if (m_listeners.TryGetValue(eventId, out listeners))
        {
            Action<object>[] snapshot = listeners.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                if (snapshot[i] != null)
                {
                    snapshot[i](data);
                }
            }
        }
        EventRegistrar.Builder.TriggerObjects(new ZEventData(eventId, data));
    }
}
