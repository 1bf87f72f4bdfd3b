using System.Collections.Generic;

/// <summary>
/// Game constants. The ShowAD_* values and ShopGiftExpiry are replaced by the remote settings
/// (WWW_JsonData) when they load; the main scroll limits are picked by GameStartViewModule.
/// </summary>
public static class GameDefine
{
    //--------------fatigue--------
    public static int MaxFatiguePoint = 10;
    public static int FatiguePoint_VideoReward = 5;

    //--------------ladder---------
    // seconds the ladder start effect shows before a run
    public static float Ladder_StartEffect_Time = 1.5f;

    //--------------shop-----------
    // end of the shop gift offer, "yyyy-MM-dd HH:mm:ss"; empty until the remote settings give one
    public static string ShopGiftExpiry = string.Empty;

    //--------------ads------------
    // an interstitial shows after a run whose count % 10 is one of these: ShowAD_1_* before
    // ShowAD_BoardCount runs, ShowAD_2_* after; -1 never matches
    public static int ShowAD_1_1 = -1;
    public static int ShowAD_1_2 = -1;
    public static int ShowAD_1_3 = -1;
    public static int ShowAD_2_1 = -1;
    public static int ShowAD_2_2 = -1;
    public static int ShowAD_2_3 = -1;
    public static int ShowAD_BoardCount = 10;
    // runs before the banner shows
    public static int ShowBanner_BoardCount = 3;

    //--------------main view scroll-----------
    // the main scroll view's x limits; pages are 720 wide, the main page at 0, store and role to
    // its left (x > 0 shows them), theme and options to its right. _1 to _3 are the limits with
    // fewer or more pages unlocked.
    public static float UI_mainScrollPositionX_Max;
    public static float UI_mainScrollPositionX_Min;
    public static float UI_mainScrollPositionX_Max_1 = 100f;
    public static float UI_mainScrollPositionX_Max_2 = 820f;
    public static float UI_mainScrollPositionX_Max_3 = 1540f;
    public static float UI_mainScrollPositionX_Min_1 = -100f;
    public static float UI_mainScrollPositionX_Min_2 = -820f;
    public static float UI_mainScrollPositionX_Min_3 = -1540f;

    //--------------props----------
    // the level whose unlocking (clearing) opens each prop: the first before level 2
    public static Dictionary<PropsDataModule.PropType, int> KVP_Props = new Dictionary<PropsDataModule.PropType, int>
    {
        { PropsDataModule.PropType.NewCannon, 1 },
        { PropsDataModule.PropType.BuffLine, 2 },
        { PropsDataModule.PropType.SlowTime, 3 },
        { PropsDataModule.PropType.JumpCannon1, 4 },
        { PropsDataModule.PropType.JumpCannon3, 5 },
        { PropsDataModule.PropType.Shield, 6 },
    };
}
