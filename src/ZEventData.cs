/// <summary>
/// One ZEventManager event: its id and its payload.
/// </summary>
public class ZEventData
{
    public int m_eventId;
    public object m_eventObject;

    public ZEventData(int eventId, object eventObject)
    {
        m_eventId = eventId;
        m_eventObject = eventObject;
    }
}
