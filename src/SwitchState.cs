/// <summary>
/// Two switch states, ON (0) and OFF (1) by default numbering.
/// </summary>
public enum SwitchState
{
    ON,
    OFF,
}
