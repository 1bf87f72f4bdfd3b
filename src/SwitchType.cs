public enum SwitchType
{
    Normal,   // stays as it is switched
    Time,     // switches back after SwitchTrigger.time seconds
}
