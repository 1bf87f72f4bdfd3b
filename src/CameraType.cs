/// <summary>
/// What the game camera follows. Global, so that it wins over UnityEngine.CameraType.
/// </summary>
public enum CameraType
{
    NULL = 0,
    LOOKCANNON,
    LOOKPLAYER,
    LOOKPLAYERSlow,
    SHAKE,
    SHAKEFree,
    SHAkEparent,
    SHAkELaser,
    ChestFollow,
    Ending,
    LookRocketReady,
    LookRocketStay,
    LookRocketExit,
}
