using System.Collections.Generic;

/// <summary>
/// Objects registered for EventDispatcher ids. When the dispatcher raises an id, each object
/// registered for it gets OnTriggerEvent(new ZEventData(id, data)).
/// </summary>
public class EventRegistrar
{
    private static EventRegistrar m_builder;

    private Dictionary<int, List<IEventObject>> m_objects = new Dictionary<int, List<IEventObject>>();

    public static EventRegistrar Builder
    {
        get
        {
            if (m_builder == null)
            {
                m_builder = new EventRegistrar();
            }
            return m_builder;
        }
    }

    public void RegistrarObject(int eventId, IEventObject eventObject)
    {
        List<IEventObject> objects;
        if (!m_objects.TryGetValue(eventId, out objects))
        {
            objects = new List<IEventObject>();
            m_objects.Add(eventId, objects);
        }
        objects.Add(eventObject);
    }

    public void RemoveObject(int eventId, IEventObject eventObject)
    {
        List<IEventObject> objects;
        if (m_objects.TryGetValue(eventId, out objects))
        {
            objects.Remove(eventObject);
        }
    }

    /// <summary>
    /// Called by EventDispatcher.InvokeTrigger; iterates a copy, as objects may remove themselves.
    /// </summary>
    public void TriggerObjects(ZEventData eventData)
    {
        List<IEventObject> objects;
        if (!m_objects.TryGetValue(eventData.m_eventId, out objects))
        {
            return;
        }
        IEventObject[] snapshot = objects.ToArray();
        for (int i = 0; i < snapshot.Length; i++)
        {
            snapshot[i].OnTriggerEvent(eventData);
        }
    }
}
