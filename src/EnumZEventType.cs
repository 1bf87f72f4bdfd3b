public enum EnumZEventType
{
    UpdateStar = 21,    // int new star total
    IsOpenAudio = 25,   // bool
}
