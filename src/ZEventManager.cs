using System.Collections.Generic;

/// <summary>
/// Event bus by int id. Distribution is synchronous, in registration order, over a copy of the
/// handler list, so handlers may send further events.
/// </summary>
public class ZEventManager
{
    private Dictionary<int, List<ZEventExecute>> m_handlers = new Dictionary<int, List<ZEventExecute>>();

    public void EventRegister(int eventId, ZEventExecute handler)
    {
        List<ZEventExecute> handlers;
        if (!m_handlers.TryGetValue(eventId, out handlers))
        {
            handlers = new List<ZEventExecute>();
            m_handlers.Add(eventId, handlers);
        }
        handlers.Add(handler);
    }

    public void EventDistribute(ZEventData eventData)
    {
        List<ZEventExecute> handlers;
        if (!m_handlers.TryGetValue(eventData.m_eventId, out handlers))
        {
            return;
        }
        ZEventExecute[] snapshot = handlers.ToArray();
        for (int i = 0; i < snapshot.Length; i++)
        {
            snapshot[i].OperateEvent(eventData);
        }
    }
}
