/// <summary>
/// Implementers receive ZEventData, an event id plus its payload, through OperateEvent.
/// </summary>
public interface ZEventExecute
{
    void OperateEvent(ZEventData eventObject);
}
