/// <summary>
/// ZEventManager ids passed uncast.
/// </summary>
public static class EventTypeList
{
    public const int doChangeCameraSize = EventNameList.On_UpdatecameraSize;   // CameraSizeType
}
