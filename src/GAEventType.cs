/// <summary>
/// Holds the analytics event ids as public static strings. Each value is spelled like its field
/// name, so a call such as SendMessageByID(GAEventType.SCORE) sends exactly that text. Every
/// distinct string is a separate event in the backend: fields that describe the same action still
/// count apart, and changing a value starts a new event rather than renaming the old one. How an id
/// goes out is up to the caller. It may be sent once per version, sent with a value or sent with
/// attributes, depending on which UmengUtils method is used.
/// </summary>
public class GAEventType 
{
	//IAP部分统一记录
	public static string VipSubscribe = "VipSubscribe";
    /// <summary>
    /// This is a separate string from PayError further down, so success and failure sends never
    /// merge under one event.
    /// </summary>
    public static string Pay_Success = "Pay_Success";//支付成功

    /// <summary>
    /// On and off are two ids, not one id carrying a value, so each direction of the toggle is
    /// counted on its own.
    /// </summary>
    public static string UI_Tap_voiceon = "UI_Tap_voiceon";
    public static string UI_Tap_voiceoff = "UI_Tap_voiceoff";
    public static string UI_Tap_ladder = "UI_Tap_ladder";
    public static string UI_Tap_ladder_complete = "UI_Tap_ladder_complete";
    /// <summary>
    /// Share_Complete, SHARESUCCESS and fenxiangchenggong are three different strings. Sends to
    /// each are counted separately, and any total across them has to be added up in the backend.
    /// </summary>
    public static string Share_Complete = "Share_Complete";//分享成功

    /// <summary>
    /// The START/END pairs and the stages after them are independent strings. Nothing here orders
    /// them, so an END is recorded even if its START was never sent.
    /// </summary>
    public static string ADVERTISEMENTLOADJSON_START = "ADVERTISEMENTLOADJSON_START";//开始广告json
    public static string ADVERTISEMENTLOADJSON_END = "ADVERTISEMENTLOADJSON_END";//完成广告json
    public static string ADVERTISEMENTLOADRES_START = "ADVERTISEMENTLOADRES_START";//开始广告资源
    public static string ADVERTISEMENTLOADRES_END = "ADVERTISEMENTLOADRES_END";//完成广告资源
    public static string ADVERTISEMENTCANSHOW = "ADVERTISEMENTCANSHOW";//广告可显示
    public static string ADVERTISEMENTSUCCESS = "ADVERTISEMENTSUCCESS";//广告展示成功
    public static string ADVERTISEMENTCLICK = "ADVERTISEMENTCLICK";//广告点击
    public static string ADVERTISEMENTCLOSE = "ADVERTISEMENTCLOSE";//广告关闭
    public static string PLAYSTART = "PLAYSTART";//开始
    public static string PLAYFINISH = "PLAYFINISH";//结束
    public static string SCORE = "SCORE";//得分
    public static string COMMENT = "COMMENT";//播玩家点击评论所花的时间
    public static string TIMEINTERVAL = "TIMEINTERVAL";//上次游戏结束到进入游戏的时间
    /// <summary>
    /// The map id is not part of this string. To see deaths per map, it has to travel as the value
    /// or as an attribute of a SendMessageByID call.
    /// </summary>
    public static string DIEMAPID = "DIEMAPID";//记录死在哪个地图关卡上，关卡id
    public static string SHARESUCCESS = "SHARESUCCESS";//分享成功
    public static string AddToCart = "AddToCart";//添加到购物车，钻石、金币、道具、洗白彩蛋。
    public static string SHOWADS = "SHOWADS";//显示广告商
    public static string SHOW_VIEO_ADS = "SHOW_VIEO_ADS";  //显示视频广告
    public static string VIEO_ADS_FINISH = "VIEO_ADS_FINISH";  //视频广告观看完成
    public static string RESOLVE_ROLE_SUCCESS = "RESOLVE_ROLE_SUCCESS";//分解碎片
    public static string NextDay_Gift_CanGet = "NextDay_Gift_CanGet";//次日奖励可领取
    public static string Get_NextDay_Gift = "Get_NextDay_Gift";//领取次日奖励

    /// <summary>
    /// Showing the respawn button, watching its ad and watching the settle video are three
    /// unrelated counters. Nothing links a view to the show that preceded it.
    /// </summary>
    public static string SHOWRESPAWN = "SHOWRESPAWN";//显示复活按钮
    public static string VIEWRESPAWNADS = "VIEWRESPAWNADS";//查看复活广告
    public static string WATCHSETTLEVIDEO = "WATCHSETTLEVIDEO";//查看结算视频
    
    /// <summary>
    /// Ids are case-sensitive text, so this lowercase block never merges with similarly worded
    /// upper-case ids above.
    /// </summary>
    public static string shanping="shanping";//主界面
    public static string jinruzhuye = "jinruzhuye";//进入主页
    public static string waiguan = "waiguan";//外观
    public static string yongwaiguan = "yongwaiguan";//用外观
    public static string gaofen = "gaofen";//高分界面
    public static string fuhuoUI = "fuhuoUI";//复活界面
    public static string fuhuoOK = "fuhuoOK";//复活界面点击观看成功
    public static string mianguanggao = "mianguanggao";//免广告界面
    public static string dianjimianguanggao = "dianjimianguanggao";//点击获取免广告时再看一次
    public static string jiesuanshipin = "jiesuanshipin";//结算界面
    public static string fenxiang = "fenxiang";//分享界面
    public static string diaizhuyeci = "diaizhuyeci";//点击返回主页
    public static string chonglaici = "chonglaici";//分享完成后再来一次
    public static string richangdiankai = "richangdiankai";//同意日常礼包打开
    /// <summary>
    /// This has the same comment as the line above but is a different string, so the two are
    /// recorded as separate events.
    /// </summary>
    public static string denglujiangli = "denglujiangli";//同意日常礼包打开
    public static string wanchengrichang = "wanchengrichang";//完成日常礼包
    public static string lingqurichang = "lingqurichang";//领取日常礼包
    public static string shipinjinbi = "shipinjinbi";//视频金币领取界面
    public static string teshubi = "teshubi";//特殊币
    public static string xingxiangshu = "xingxiangshu";//星星数
    public static string huodong = "huodong";//活动
    public static string zhanshijiesuanshipin = "zhanshijiesuanshipin";//展示结算视频
    public static string huadongxuanren = "huadongxuanren";//滑动选人

             #region 2-1-3
    /// <summary>
    /// The First_ prefix does nothing by itself. The event is limited to one send per app version
    /// only when the caller goes through SendFirstMessageByID, which checks a PlayerPrefs flag.
    /// </summary>
    public static string First_StartGame = "First_StartGame";//首次游戏
    public static string First_LoginGame = "First_LoginGame";//首次登陆
    /// <summary>
    /// Neither this type nor UmengUtils limits a send to once per day. Day_ ids go out every time a
    /// caller sends them, and the once-only overloads gate per version, not per day.
    /// </summary>
    public static string Day_waiguanduli = "Day_waiguanduli";//每日外观点击独立弹窗
    public static string waiguanduli = "waiguanduli";//外观点击独立弹窗
    public static string Day_gaofen = "Day_gaofen";//每日高分界面事件
    public static string dianjishipinfuhuo = "dianjishipinfuhuo";//点击视屏复活按钮
    public static string fuhuoUI2 = "fuhuoUI2";//视频复活界面
    public static string fuhuoOK2 = "fuhuoOK2";//点击视频复活界面点击观看成功

    public static string tanchujinbi = "tanchujinbi";//弹出金币界面
    public static string dianjijinbi = "dianjijinbi";//点击金币界面观看视频
    public static string jinbichenggong = "jinbichenggong";//领取金币成功

    /// <summary>
    /// jinbiUI/jinbiUI2 and jinbiOK/jinbiOK2 follow the same numbered pattern. They have the same
    /// once-only key overlap when the plain id is sent with value "2".
    /// </summary>
    public static string jinbiUI = "jinbiUI";//复活界面
    public static string jinbiUI2 = "jinbiUI2";//复活界面
    public static string jinbiOK = "jinbiOK";//复活界面点击观看成功
    public static string jinbiOK2 = "jinbiOK2";//复活界面点击观看成功

    public static string dianjijiesuanshipin = "dianjijiesuanshipin";//点击结算视频
    public static string chenggongjiesuanshipin = "chenggongjiesuanshipin";//完成结算视频
    public static string fenxiangchenggong = "fenxiangchenggong";//分享成功

    public static string shoutancishu = "shoutancishu";//首探次数
    public static string shoutanlingqu = "shoutanlingqu";//首探领取
    public static string PLAYFINISHduli = "PLAYFINISHduli";//游戏结束独立
    public static string jiesuanlingqurenwu = "jiesuanlingqurenwu";//游戏结算成就任务完成
    public static string doajushiyong = "doajushiyong";//道具使用

    public static string goumaidaoju = "goumaidaoju";//购买道具
    public static string daojushipin = "daojushipin";//道具视频
    /// <summary>
    /// Each amount is part of its id, so gold_50 through gold_2000 are six separate events. An
    /// amount other than these six has no id here and would need a new field.
    /// </summary>
    public static string gold_50 = "gold_50";//50金币
    public static string gold_100 = "gold_100";//100
    public static string gold_200 = "gold_200";//200
    public static string gold_500 = "gold_500";//500
    public static string gold_1000 = "gold_1000";//1000
    public static string gold_2000 = "gold_2000";//2000
    public static string xianshidaojushipin = "xianshidaojushipin";//显示视频
    public static string dianjidaojushipin = "dianjidaojushipin";//点击视频
    public static string chenggongdaojushipin = "chenggongdaojushipin";//成功视频

    public static string xianshimianguanggao2 = "xianshimianguanggao2";//显示视频
    public static string dianjimianguanggao2 = "dianjimianguanggao2";//点击视频
    public static string libaoshoucidianji = "libaoshoucidianji";//首次礼包打开
    public static string libaoshoucichenggong = "libaoshoucichenggong";//首次打开成功
    /// <summary>
    /// For example, libaoshoucidianji sent once-only with value "2" uses this field's once-only
    /// key, and vice versa.
    /// </summary>
    public static string libaoshoucidianji2 = "libaoshoucidianji2";//首次礼包打开
    public static string libaoshoucichenggong2 = "libaoshoucichenggong2";//首次打开成功
    public static string libaozaicidianji = "libaozaicidianji";//再次打开
    public static string libaozaicichenggong = "libaozaicichenggong";//再次打开成功
    public static string libaozaicidianji2 = "libaozaicidianji2";//再次打开
    public static string libaozaicichenggong2 = "libaozaicichenggong2";//再次打开成功

    public static string libaoshoucilingqu = "libaoshoucilingqu";//首次礼包领取
    public static string libaoshoucifangqi = "libaoshoucifangqi";//首次礼包放弃
    public static string libaozaicilingqu = "libaozaicilingqu";//再次礼包领取
    public static string libaozaicifangqi = "libaozaicifangqi";//再次礼包放弃
    public static string shiyongjueseid = "shiyongjueseid";//各个角色使用情况
    #endregion

    /*************************GP页面埋点事件（2.2）*********************************/
    #region GP页面埋点事件（2.2）
    public static string theme_btn_left_click = "theme_btn_left_click";//点击购买皮肤
    public static string theme_btn_right_click = "theme_btn_right_click";     //点击离开主题
    public static string theme_try_video_click = "theme_try_video_click"; //点击观看视频试用皮肤
    public static string theme_try_video_complete = "theme_try_video_complete"; //完成观看视频试用皮肤
    public static string theme_unlock_star = "theme_unlock_star";             //积分解锁皮肤
    /// <summary>
    /// theme_start_point and theme_start_point1 differ only by the trailing digit and are distinct
    /// events. A once-only send of the first with value "1" reuses the second's key.
    /// </summary>
    public static string theme_start_point = "theme_start_point";  //主题跑酷开始第一关
    public static string theme_start_point1 = "theme_start_point1";  //主题跑酷开始第一关
    public static string slide_role = "slide_role";  //滑动查看角色次数
    /// <summary>
    /// The threshold lives in the id, not in a value. Sending star_200 is one event only, and
    /// nothing here makes it also count as star_50 or star_100.
    /// </summary>
    public static string star_50 = "star_50"; //达成任务1  通过50个跑酷关卡
    public static string star_100 = "star_100"; //达成任务2  通过100个跑酷关卡
    public static string star_200 = "star_200"; //达成任务3  通过200个跑酷关卡
    public static string star_500 = "star_500"; //达成任务4  通过500个跑酷关卡
    public static string star_1000 = "star_1000"; //达成任务5  通过1000个跑酷关卡
    public static string star_2000 = "star_2000"; //达成任务6  通过2000个跑酷关卡
    public static string theme_ViewVideo = "theme_ViewVideo"; //观看视频开始试玩
    public static string theme_ViewVideo_Succs = "theme_ViewVideo_Succs"; //观看视频完成试玩

    /// <summary>
    /// These are four fixed streak ids. Streak lengths between them have no id and are not recorded
    /// unless a caller sends the length as a value.
    /// </summary>
    public static string play_game_3 = "play_game_3";         //连续过了三关
    public static string play_game_5 = "play_game_5"; //连续过了五关
    public static string play_game_6 = "play_game_6"; //连续过了六关
    public static string play_game_100 = "play_game_100"; //连续过了一百关
    #endregion

    //=======================================================（2.3）========================================================

    /*************************界面滑动（2.3）*********************************/
    #region 界面滑动（2.3）
    public static string UI_Slide_Main = "UI_Slide_Main";             //主界面滑动
    public static string UI_Slide_Role = "UI_Slide_Role";             //角色界面滑动
    #endregion

    /*************************界面按钮点击（2.3）*********************************/
    #region 界面按钮点击（2.3）
    public static string UI_Tap_Home = "UI_Tap_Home";                 //主界面
    public static string UI_Tap_Role = "UI_Tap_Role";                 //角色页面
    public static string UI_Tap_Mall = "UI_Tap_Mall";                 //商店界面
    public static string UI_Tap_Ranking = "UI_Tap_Ranking";           //排行榜界面
    public static string UI_Tap_Theme = "UI_Tap_Theme";               //主题页面
    public static string UI_Tap_Option = "UI_Tap_Option";             //设置界面
    public static string UI_Tap_EmptyBox = "UI_Tap_EmptyBox";         //未装备空箱子
    public static string UI_Tap_Box = "UI_Tap_Box";                   //已装备空箱子
    public static string UI_Tap_UnlockBox = "UI_Tap_UnlockBox";       //已解锁箱子
    public static string UI_Tap_Role_RoleIcon = "UI_Tap_Role_RoleIcon";//角色图标
    public static string VIDEO_BoxTime = "VIDEO_BoxTime"; //视频开始空箱子35
    /// <summary>
    /// The start and complete ids for the box video are independent. A complete is recorded only if
    /// the caller sends it after the video ends.
    /// </summary>
    public static string VIDEO_BoxTime_complete = "VIDEO_BoxTime_complete"; //视频完成空箱子36
    public static string UI_Tap_DiamondOpenBox = "UI_Tap_DiamondOpenBox"; //钻石开箱子37
    public static string Diamond_OpenBox = "Diamond_OpenBox"; //箱子打开
    public static string UI_Tap_Role_NormalSkill = "UI_Tap_Role_NormalSkill"; //点击普通技能38
    public static string UI_Tap_Role_SpecalSkill = "UI_Tap_Role_SpecalSkill"; //点击特殊技能39
    public static string UI_Tap_Role_LevelUp = "UI_Tap_Role_LevelUp"; //角色升级
    public static string UI_Tap_Role_StandBy = "UI_Tap_Role_StandBy"; //点击待命状态-角色升级41
    public static string UI_Tap_Role_Battle = "UI_Tap_Role_Battle"; //点击战斗状态-放弃前往大厅42
    public static string UI_Tap_Role_Pieces = "UI_Tap_Role_Pieces";
    public static string VIDEO_200Star = "VIDEO_200Star"; //视频开始200星
    public static string VIDEO_200Star_complete = "VIDEO_200Star_complete"; //视频完成200星

    public static string Buy_NoAds = "Buy_NoAds"; //点击246元购买
    public static string UI_NoAds = "UI_NoAds";

    public static string Share_End = "Share_End"; //分享
    public static string UI_End_Box = "UI_End_Box"; //结束宝箱：未获得
    public static string Diamond_QuickOpenBox = "Diamond_QuickOpenBox"; //立即开启宝箱
    public static string Role_Compose = "Role_Compose"; //角色点击获得

    public static string Revive_VIDEO = "Revive_VIDEO"; //复活：视频
    public static string Revive_Star = "Revive_Star"; //复活：200星
    public static string Revive_Free = "Revive_Free"; //游戏结束_免费按钮关闭弹窗
    public static string Item_DoubleGold = "Item_DoubleGold"; //道具双倍金币
    public static string Item_DoubleScore = "Item_DoubleScore"; //道具双倍积分
    public static string Item_Shield = "Item_Shield"; //道具护盾
    public static string Item_Dash = "Item_Dash"; //道具冲刺
    /// <summary>
    /// This differs from UI_Tap_Role_LevelUp in wording and in the case of "Up", so the two are
    /// unrelated events. Using the wrong field sends to the other one.
    /// </summary>
    public static string Role_Levelup = "Role_Levelup"; //角色升级56

    public static string UI_Slide_Theme = "UI_Slide_Theme"; //皮肤界面滑动57
    public static string UI_Slide_Store = "UI_Slide_Store"; //商店界面滑动57
    /// <summary>
    /// The store pairs differ only by the UI_ prefix, for example Store_gold and UI_Store_gold.
    /// Swapping the two fields puts counts on the opposite event.
    /// </summary>
    public static string Store_buygift = "Store_buygift"; //礼包购买 58
    public static string UI_Store_buygift = "UI_Store_buygift"; //礼包购买-取消或不同意 59

    public static string Store_diamond = "Store_diamond"; //钻石购买 60
    public static string UI_Store_diamond = "UI_Store_diamond"; //钻石购买-取消或不同意 61

    public static string Store_gold = "Store_gold"; //金币购买 62
    public static string UI_Store_gold = "UI_Store_gold"; //金币购买-取消或不同意 63


    public static string Theme_try = "Theme_try"; //试用（金币）64
    public static string Theme_try_complete = "Theme_try_complete"; //gold_complete 完成65

    public static string Theme_gamestart = "Theme_gamestart"; //150星解锁主题66
    public static string Theme_unlock = "Theme_unlock"; //钻石解锁皮肤67

    public static string Theme_videogold = "Theme_videogold"; //观看视频得到金币68
    public static string Theme_videogold_complete = "Theme_videogold_complete"; //完成69


    public static string UI_Score_AD = "UI_Score_AD"; //直接出广告70

    public static string Score_AD = "Score_AD"; //广告成功(相对应直接出广告70)71
    /// <summary>
    /// These are three bucket ids rather than one id carrying the frame rate as a value. A sample
    /// lands only in the bucket the caller picks, because no range check exists here.
    /// </summary>
    public static string FPS_0_30 = "FPS_0_30"; //FPS0-30的次数
    public static string FPS_30_50 = "FPS_30_50"; //FPS30-50的次数
    public static string FPS_50_Up = "FPS_50_Up"; //FPS50以上的次数


    public static string PayError = "PayError"; //支付失败72

    public static string Turntable_ = "Turntable_"; //转盘次数74


    public static string Store_StarterPack_Show = "Store_StarterPack_Show"; //入门礼包-显示
    public static string UI_Store_StarterPack_Buy = "UI_Store_StarterPack_Buy";//入门礼包-点击购买

    public static string Store_StarterPack = "Store_StarterPack"; //入门礼包-购买成功
    public static string VIDEO_5Diamond = "VIDEO_5Diamond"; //视频开始有钻石的界面
    public static string VIDEO_5Diamond_complete = "VIDEO_5Diamond_complete"; //视频完成有钻石界面
    #region 新埋点dga
    public static string Ladder_iron_up = "Ladder_iron_up";
    public static string Ladder_iron_stay = "Ladder_iron_stay";
    public static string Ladder_up = "Ladder_up";
    public static string Ladder_stay = "Ladder_stay";
    public static string Ladder_down = "Ladder_down";
    #endregion
    public static string Ladder_Instant = "Ladder_Instant"; //直接加载一段楼梯（UI）
    public static string UI_Slide_LadderInstant = "UI_Slide_LadderInstant"; //点击直接加载一段楼梯（UI滑动）

    public static string UI_Tap_ScoreRestart = "UI_Tap_ScoreRestart"; //分数界面再来一局
    public static string UI_Tap_ScoreHome = "UI_Tap_ScoreHome"; //分数界面主界面

    public static string Revive_Diamond = "Revive_Diamond"; //复活：钻石复活
    public static string Store_DiamondRandomBox = "Store_DiamondRandomBox"; //每日钻石宝箱
    #endregion
    //============================================================（2.4）========================================================

    /*************************游戏相关内容统计（2.4）*********************************/
    #region 游戏相关内容统计（2.4）
    public static string Play_Game = "Play_Game"; //玩家开始游戏
    /// <summary>
    /// XXX is literal text in the value. Sent unchanged, arrivals at every level count under the
    /// single id Level_XXX_Arrive, so per-level counts need a value or attributes.
    /// </summary>
    public static string Level_XXX_Arrive = "Level_XXX_Arrive"; //玩家到达某个关卡（依次统计已经被某个关卡接客的玩家数量）
    public static string Level_XXX_Dead = "Level_XXX_Dead"; //玩家在n关卡死亡
    public static string Play_HighScore = "Play_HighScore"; //玩家游戏跑酷最高分
    /// <summary>
    /// The Chapter_XXX ids behave the same way: XXX stays in the sent string unless a caller builds
    /// a different one.
    /// </summary>
    public static string Chapter_XXX_Complete = "Chapter_XXX_Complete"; //跑酷前n章玩家数
    public static string Chapter_XXX_Dead = "Chapter_XXX_Dead"; //跑酷第n章死亡
    public static string Chapter_XXX_Play = "Chapter_XXX_Play"; //进入第N章次数
    #endregion

    /*************************推送、渠道带广告相关（2.5）*********************************/
    #region 推送、渠道带广告相关（2.5）
    public static string campaign = "campaign";//campaigntype
    /// <summary>
    /// Any field here can also serve as an attribute key in the dictionary overloads of
    /// SendMessageByID, since those take plain strings. The type does not mark which use a field is
    /// meant for.
    /// </summary>
    public static string campaign_id = "campaign_id";//campaignid
    public static string ad_Interstitial_Iap = "ad_Interstitial_Iap";
    #endregion


    /*************************推送、渠道带广告相关（2.6）*********************************/
    #region 新埋点--渠道关卡统计（2.6）
    public static string guanqia_jinru_cishu = "guanqia_jinru_cishu"; //关卡进入次数
    /// <summary>
    /// The guanqia_ ids come in pairs ending in _cishu and _renshu. Each is its own event, and
    /// nothing here ties a pair together or derives one from the other.
    /// </summary>
    public static string guanqia_siwang_cishu = "guanqia_siwang_cishu";//关卡死亡次数
    public static string guanqia_tongguo_cishu = "guanqia_tongguo_cishu";//关卡通过次数
    public static string guanqia_jinru_renshu = "guanqia_jinru_renshu";//关卡进入人数
    public static string guanqia_siwang_renshu = "guanqia_siwang_renshu";//关卡死亡人数
    public static string guanqia_tongguo_renshu = "guanqia_tongguo_renshu";//关卡通过人数

    /// <summary>
    /// The _wujindu variants are again separate strings, so deaths sent to them are not included in
    /// guanqia_siwang_cishu or guanqia_siwang_renshu.
    /// </summary>
    public static string guanqia_siwang_cishu_wujindu = "guanqia_siwang_cishu_wujindu";//无进度进入关卡死亡次数
    public static string guanqia_siwang_renshu_wujindu = "guanqia_siwang_renshu_wujindu";//无进度进入关卡死亡次数
    public static string MyAttributionHandler = "MyAttributionHandler";//渠道号(记录与umeng的渠道号有关)
    public static string guanqia_jindu = "guanqia_jindu";//玩家点进关卡的进度
    public static string guanqia_jindu_shijian = "guanqia_jindu_shijian";//玩家点进某一关卡的时间段
    #endregion

    #region 新埋点--玩家的行为

    #region 打点添加位置
    //【UI位置：开始游戏界面】【打点位置：点击后触发】
    //【UI位置：开始游戏界面】【打点位置：点击后触发】
    //【UI位置：点击游戏开始后导流关显示时】【打点位置：游戏界面中显示时】
    //【UI位置：点击游戏开始后导流关显示时】【打点位置：游戏界面中显示时】
    #endregion

    #region 事件定义
    public static string Store_ItemPack_Show = "Store_ItemPack_Show"; //道具弹窗显示次数
    public static string Store_ItemPack_Tap = "Store_ItemPack_Tap"; //道具弹窗点击次数
    /// <summary>
    /// Show, tap and buy for the item pack are three ids, and no count is kept here. Any ratio
    /// between them comes only from comparing backend totals.
    /// </summary>
    public static string Store_ItemPack_Buy = "Store_ItemPack_Buy"; //道具弹窗成功购买次数
    public static string Store_PopGift_Buy = "Store_PopGift_Buy"; // 礼包导流关成功购买次数
    public static string Item_Use = "Item_Use"; // 道具使用
    /// <summary>
    /// Despite First in the name, this is sent only once only if the caller uses
    /// SendFirstMessageByID, as with First_StartGame.
    /// </summary>
    public static string Crown_First_Get = "Crown_First_Get"; // 首次通过金皇冠关卡
    #endregion
    #endregion

    #region 新埋点

    #region 打点添加位置
    //【UI位置：首页转盘按钮】 增加视频看广告分享按钮
    //【UI位置：付费分享文案】 用户选择分享获得道具

    #endregion

    #region 事件定义
    public static string VIDEO_TOOLS = "VIDEO_TOOLS"; // 视频获得道具次数
    /// <summary>
    /// The value has a _0 suffix that the field name lacks, so the id sent is Turntabel_reward_0.
    /// It is also spelled differently from Turntable_ above, so the two are unrelated events.
    /// </summary>
    public static string Turntabel_reward = "Turntabel_reward_0";//Turntabel_reward_1、2、3、4、5、6、7分别对应
    #endregion

    #endregion

}
