// Stands in for NGUI's EventDelegate: a callback kept in the lists of buttons, toggles, popups and tweens.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    // Runs every delegate of the list in order (a delegate added meanwhile runs too).
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_callback != null)
            {
                list[i].m_callback();
            }
        }
    }

    // Adds the callback unless the list already holds it; returns the list's delegate for it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del.m_callback == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static void Set(List<EventDelegate> list, EventDelegate ev)
    {
        list.Clear();
        list.Add(ev);
    }
}
