/*
 * Gives the string keys used to identify views; a view's GetName returns one of them, as
 * TutorialViewModule and WarningViewModule do. The first six are const, so their values are built
 * into the code that uses them. The rest are static fields, read at run time and open to
 * reassignment. Values do not share one pattern: most end in "ViewModule", but some do not.
 */
using UnityEngine;


public class ViewNames
{
    /// <summary>
    /// The value matches the field name, prefix included.
    /// </summary>
    public const string m_TurntableViewModule = "m_TurntableViewModule";
    public const string m_RankingViewModule = "m_RankingViewModule";


    /// <summary>
    /// The key is the string value, not the field name, and here they differ.
    /// </summary>
    public const string BoxWindowUI = "UIBoxWindowView";
    public const string TurntableTipsViewModule = "TurntableTipsViewModule";

    public const string WarningViewModule = "WarningViewModule";
    public const string LadderInstantViewModule = "LadderInstantViewModule";

    /// <summary>
    /// Static rather than const, like every field below it.
    /// </summary>
    public static string REPORT_VIEW = "ReportViewModule";

    /// <summary> 游戏内部显示窗口</summary>
    public static string PLAY_VIEW = "PlayViewModule";

    /// <summary>游戏主界面 </summary>
    public static string GAME_START_VIEW = "GameStartViewModule";

    /// <summary> 换取积分 </summary>
    public static string TOSCORE = "ToScoreViewModule";

    public static string ROLELOCK = "RoleLockViewModule";

    /// <summary> 退出窗口</summary>
    public static string EXIT_VIEW = "ExitViewModule";

    /// <summary> 设置窗口</summary>
    public static string SETTING = "SettingViewModule";

    /// <summary> 分享窗口</summary>
    public static string SHARE = "ShareViewModule";

     /// <summary> 广告窗口</summary>
    public static string ADVERTISEMENT = "AdvertisementViewModule";
     /// <summary> 宝箱窗口</summary>
    public static string Chest = "ChestViewModule";

    public static string OPENBOX_VIEW = "OpenBoxViewModule";

     /// <summary> 复活窗口</summary>
    public static string RESPAWN = "RespawnViewModule";

     /// <summary> 角色窗口</summary>
    public static string Role = "RoleViewModule";

    public static string PromptUI = "PromptViewModule";
    /// <summary> 点击控制操作界面</summary>
    public static string TipsUI = "TipsUIViewModule";
    /// <summary>游戏主题和主场景关卡切换</summary>
    public static string ThemeUI = "ThemeUIViewModule";

    /// <summary>
    /// No "ViewModule" suffix, as with LadderUI and CustomspassUI_Video.
    /// </summary>
    public static string ShopUI = "ShopUI";

    public static string LadderUI = "LadderUI";

    //游戏分数低赠送道具窗口
    public static string SaleViewModule = "SaleViewModule";

    //游戏分数高赠送道具窗口
    public static string SurprisViewModule = "SurprisViewModule";

    /// <summary>关卡选择  界面名</summary>
    public static string LvlUI = "LevelViewModule";
    /// <summary>闯关模式 界面名</summary>
    public static string CustomspassUI = "CustomspassViewModule";
    /// <summary>
    /// A separate key from CustomspassUI, so the two are registered as different views.
    /// </summary>
    public static string CustomspassUI_2 = "Customspass_2ViewModule";

    public static string LevelBoxUI = "LevelBoxViewModule";

    public static string ColliderUI = "ColliderViewModule";
    /// <summary>
    /// WarningViewModule's sibling TutorialViewModule returns this value from GetName.
    /// </summary>
    public static string TutorialViewModule = "TutorialViewModule";

    public static string SaleToolsViewModule = "SaleToolsViewModule";

    /// <summary>
    /// Another key without the "ViewModule" suffix.
    /// </summary>
    public static string CustomspassUI_Video = "CustomspassUI_Video";
    public static string SalePopViewModule = "SalePopViewModule";
}
