/// <summary>
/// Common define.
/// </summary>
using UnityEngine;

public class CommonDefine
{
    //--------------fatigueCoolDown--------
    public const string Prefs_FatigueCoolDown = "FatigueCoolDown";
    /// <summary>
    /// Unlike Prefs_FatigueCoolDown above, whose value drops the Prefs_ prefix, this value repeats
    /// its own name with a lower-case f.
    /// </summary>
    public const string Prefs_fatiguePoint = "Prefs_fatiguePoint";
    //------------------------------------
    public const string Prefs_IsFirstClickLevel = "Prefs_IsFirstClickLevel";
    //-------Ladder-------------
    public const string Prefs_Ladder_Task = "Prefs_Ladder_Task";//天梯一次性任务是否已经完成过.
    public const string Prefs_Ladder_SaveData_Ranking = "Prefs_Ladder_SaveData_Ranking";//本地天梯最新名次数据保存
    public const string Prefs_Ladder_SaveData_Complate = "Prefs_Ladder_SaveData_Complate";//本地天梯奖杯达成数据保存
    public const string Prefs_Ladder_SaveData_Icon = "Prefs_Ladder_SaveData_Icon";//本地天梯名字icon数据保存
    public const string Prefs_Ladder_SaveData_Score = "Prefs_Ladder_SaveData_Score";//本地天梯分数保存
    /// <summary>
    /// This value is the same text as field_LadderInstent_locked_on, field_LadderInstent_icon_off
    /// and field_Ladder_ResultItem below, but each is a separate constant, so editing one leaves
    /// the others unchanged.
    /// </summary>
    public const string field_UIItem_Ladder_Instan = "UIItemEffect_Ladder_Instan";
    //----------------------
    public const string field_LadderInstent_locked_on = "UIItemEffect_Ladder_Instan";
    public const string field_LadderInstent_locked_off = "jnui4";

    public const string field_LadderInstent_icon_off = "UIItemEffect_Ladder_Instan";
    public const string field_Ladder_ResultItem = "UIItemEffect_Ladder_Instan";

    //-----------------------------
    public const string Color_Tips_Warning = "[ff2400]";
    /// <summary>
    /// These are NGUI color tags in RRGGBB hex, and NGUI colors the label text after a tag until a
    /// closing [-].
    /// </summary>
    public const string Color_Tips_Normal = "[00ff30]";
    public const string Color_Tips_Price = "[ffea00]";
    /// <summary>
    /// Distinct values 1, 2 and 3 in the order Start, Bar, Arrive.
    /// </summary>
    public const int field_LadderTask_Start = 1;
    public const int field_LadderTask_Bar = 2;
    public const int field_LadderTask_Arrive = 3;
    public const string field_UIEffect_LadderMark = "field_UIEffect_LadderMark";
    //----------------------------------
    public const string filed_CanShowStartUpEffect = "filed_CanShowStartUpEffect";
    public const string field_ShareDay = "field_ShareDay";
    public const string Prefs_Ladder_Star = "Prefs_Ladder_Star";
    public const string Prefs_Ladder_RedPoint_RankingChange = "Prefs_Ladder_RedPoint_RankingChange";
    /// <summary>
    /// The value ends with an underscore although the constant name doesn't, and ChangeMoment and
    /// IsLoss below do the same.
    /// </summary>
    public const string Prefs_Ladder_AI_ChangeScore = "Prefs_Ladder_AI_ChangeScore_";
    public const string Prefs_Ladder_AI_ChangeMoment = "Prefs_Ladder_AI_ChangeMoment_";
    public const string Prefs_Ladder_AI_IsLoss = "Prefs_Ladder_AI_IsLoss_";
    /// <summary>
    /// The three values differ only in their last number: Selected is _01, Unlock _02 and Locked
    /// _03.
    /// </summary>
    public const string field_Role_item_starbg_Unlock = "DJXX2_02";
    public const string field_Role_item_starbg_Locked = "DJXX2_03";
    public const string field_Role_item_starbg_Selected = "DJXX2_01";
    /// <summary>
    /// The constant name ends with an underscore but its value doesn't.
    /// </summary>
    public const string field_Ladder_AI_Icon_ = "roleUI_touxiang";
    public const string Prefs_Ladder_ShowRewardLadderID = "Prefs_Ladder_ShowRewardLadderID";
    public const string Prefs_Ladder_ShowRewardType = "Prefs_Ladder_ShowRewardType";
    public const string Prefs_Ladder_ShowRewardID = "Prefs_Ladder_ShowRewardID";
    /// <summary>
    /// Name and value both end with an underscore here, as they do for the Name_ and Score_ keys
    /// below.
    /// </summary>
    public const string Prefs_Ladder_AI_Icon_ = "Prefs_Ladder_AI_Icon_";
    public const string Prefs_Ladder_AI_Name_ = "Prefs_Ladder_AI_Name_";
    public const string Prefs_Ladder_AI_Score_ = "Prefs_Ladder_AI_Score_";


    //--------------------------
    public const string Prefs_LadderID = "Prefs_LadderID";
    public const string Prefs_CurrentSeason = "Prefs_CurrentSeason";
    public const string Prefs_LastSeason = "Prefs_LastSeason";
    public const string Prefs_remainingTime = "Prefs_remainingTime";
    public const string Prefs_MyName = "Prefs_MyName";

    //----------rolle----
    public const string Prefs_RoleUnlocked_ = "Prefs_RoleUnlocked_";
    /// <summary>
    /// Prefs_TurntableTimes is spelled Turntable, while the Prefs_Turntabel keys below use
    /// Turntabel, and the exact spelling is part of each value.
    /// </summary>
    public const string Prefs_TurntableTimes = "Prefs_TurntableTimes";
    public const string Prefs_ChestScore = "Prefs_ChestScore";
    public const string Prefs_ReadyToUnlock = "Prefs_ReadyToUnlock";

    public const string Prefs_RoleAttr_Piece = "Prefs_RoleAttr_Piece";
    public const string Prefs_RoleAttr_Star = "Prefs_RoleAttr_Star";
    public const string Prefs_RoleAttr_SkillNormal = "Prefs_RoleAttr_SkillNormal";
    public const string Prefs_RoleAttr_SkillSpecial = "Prefs_RoleAttr_SkillSpecial";
    public const string Prefs_roleSelectedID = "Prefs_roleSelectedID"; // 选中角色ID
    //--------------------------
    public const string Prefs_TurntabelCoolDown = "Prefs_TurntabelCoolDown";
    /// <summary>
    /// Prefs_TurntabelLeast_None below is this value followed by None, so a key built from this
    /// prefix and the suffix None is the very same string.
    /// </summary>
    public const string Prefs_TurntabelLeast_ = "Prefs_TurntabelLeast_";
    /// <summary>
    /// Like Prefs_FatigueCoolDown, this value has no Prefs_ prefix.
    /// </summary>
    public const string QuitTime = "QuitTime";

    public const string Prefs_TurntabelLeast_None = "Prefs_TurntabelLeast_None";
	
	public const string Prefs_TurntabelFreeTimes = "Prefs_TurntabelFreeTimes";
	
	/// <summary>
	/// This value is Prefs_TurntabelFreeTimes with _Video appended.
	/// </summary>
	public const string Prefs_TurntabelFreeTimes_Video = "Prefs_TurntabelFreeTimes_Video";

    public const string Prefs_TurnTimes = "Prefs_TurnTimes";
    public const string Prefs_TurntabelExtract_Discount = "Prefs_TurntabelExtract_Discount";
    public const string Prefs_TurntabelDataTime = "Prefs_TurntabelDataTime";
    public const string Prefs_TurntabelDiamon = "Prefs_TurntabelDiamon";

    //effect
    public const string Effect_dizuo = "Effect_dizuo";
    public const string Effect_SlowTime = "Effect_SlowTime";

    /// <summary>
    /// The value says UIItemEffect_ where the constant name says UIItem_, and UIItem_Surpris below
    /// follows the same pattern.
    /// </summary>
    public const string UIItem_TurntableTips = "UIItemEffect_TurntableTips";

    public const string UIItem_Surpris = "UIItemEffect_Surpris";

    /// <summary>
    /// The constant names say Star_level but the values read StarsLevel, so assets must be searched
    /// by the value.
    /// </summary>
    public const string Effect_Star_level2 = "Effect_StarsLevel2";
    public const string Effect_Star_level3 = "Effect_StarsLevel3";

    public const string Effect_Ladder_ArriveRocket = "Effect_Ladder_ArriveRocket";
    // 抵达终点的特效 
    public const string Effect_LadderTarget = "Effect_LdTarget";
    /// <summary>
    /// Both ladder effect values use Ld where their constant names have Ladder.
    /// </summary>
    public const string Effect_LadderProgress = "Effect_LdProgress";
    /// <summary>
    /// The value adds UI_ after UIEffect_, which the constant name lacks, and UIEffect_TxtTips
    /// below does the same.
    /// </summary>
    public const string UIEffect_TxtTips_Effect1 = "UIEffect_UI_TxtTips_Effect1";
    public const string UIEffect_TxtTips = "UIEffect_UI_TxtTips";
    /// <summary>
    /// UIEffect_StartLadder_Effect maps to StartGameLadder3, the third in the numbered series with
    /// the two constants above.
    /// </summary>
    public const string UIEffect_StartLadder = "UIEffect_StartGameLadder";
    public const string UIEffect_StartLadder2 = "UIEffect_StartGameLadder2";
    public const string UIEffect_StartLadder_Effect = "UIEffect_StartGameLadder3";
    public const string UIEffect_roleUpStar = "UIEffect_RoleUpStars";

    /// <summary>
    /// These two values start with field_ although the constant names don't.
    /// </summary>
    public const string UIEffect_LadderUI_Bar = "field_UIEffect_LadderUI_Bar";
    public const string UIEffect_LadderUI_Player = "field_UIEffect_LadderUI_Player";
    /// <summary>
    /// Name and value disagree in this pair: Effect_Gold_Double holds a Stars name and Effect_Star
    /// holds a GoldFly name.
    /// </summary>
    public const string Effect_Gold_Double = "Effect_Stars_Double";
    public const string Effect_Star = "Effect_GoldFly";
    // 双倍护盾的特效
    public const string Effect_Shield_Start = "Effect_Shield04";
    public const string Effect_canying = "Effect_canying";
    /// <summary>
    /// Loop and End continue the numbering begun by Effect_Shield_Start, with 05 and 06 after 04.
    /// </summary>
    public const string Effect_Shield_Loop = "Effect_Shield05";
    public const string Effect_Shield_End = "Effect_Shield06";

    // buff 特效
    public const string Effect_UIBuff_Gold = "jineng_shuangbeijiangli";
    public const string Effect_UIBuff_Score = "jineng_shuangbeijifen";
    public const string Effect_UIBuff_Shield = "jineng_hudun";
    public const string Effect_UIBuff_Sprint = "jineng_congchi";

    /// <summary>
    /// Each _BG value is the matching buff value above with _2 appended.
    /// </summary>
    public const string Effect_UIBuff_Gold_BG = "jineng_shuangbeijiangli_2";
    public const string Effect_UIBuff_Score_BG = "jineng_shuangbeijifen_2";
    public const string Effect_UIBuff_Shield_BG = "jineng_hudun_2";
    public const string Effect_UIBuff_Sprint_BG = "jineng_congchi_2";
    /// <summary>
    /// The value reads Buffer, not Buff as in the constant name.
    /// </summary>
    public const string Effect_UIEffect_Buff = "UIEffect_Buffer";

    /// <summary>
    /// On and Off differ only by a trailing 2 in the value.
    /// </summary>
    public const string field_RankingBtn_On = "button_fang";
    public const string field_RankingBtn_Off = "button_fang2";

    public const string field_RankingGround_Dan = "button_kuaibai";
    public const string field_RankingGround_Shuang = "button_kuaihei";
    public const string field_Role_item_unLock = "roleUI_board2";
    public const string field_Role_item_Locked = "roleUI_board8";

    /// <summary>
    /// unLock maps to _02 and locked to _01, the reverse of the order in which the two are
    /// declared.
    /// </summary>
    public const string field_Role_NormalSkill_Value_unLock = "jindutiao_02";
    public const string field_Role_NormalSkill_Value_locked = "jindutiao_01";


    public const string field_paihangUI_diban4 = "paihangUI_diban4";

    /// <summary>
    /// A short value ending in an underscore, unlike the full sprite names around it.
    /// </summary>
    public const string field_LadderType_Icon = "I_";
    public const string field_LadderType_IconBG = "paihangUI_dengji0";
    public const string field_LadderType_Up = "paihangUI_jianbiao"; 
    /// <summary>
    /// Stay and Down differ only by the underscore before the 2, so the two strings are easy to
    /// confuse.
    /// </summary>
    public const string field_LadderType_Stay = "paihangUI_jianbiao2";
    public const string field_LadderType_Down = "paihangUI_jianbiao_2";

    public const string field_TaskGold_On = "bukedian_jinbi";
    public const string field_TaskGold_Off = "bukedian_jinbi2";

    public const string field_TaskShield_On = "bukedian_hudun";
    public const string field_TaskShield_Off = "bukedian_hudun2";


    /// <summary>
    /// In both Report pairs the On value is one below the Off value: Gold uses 22 and 23, Shield
    /// uses 20 and 21.
    /// </summary>
    public const string field_ReportGold_On = "button_fang22";
    public const string field_ReportGold_Off = "button_fang23";

    public const string field_ReportShield_On = "button_fang20";
    public const string field_ReportShield_Off = "button_fang21";

    /// <summary>
    /// These sound paths share the PackFolder/Sound/ prefix that CloneAndFlyEffect uses in its
    /// literal paths, and none carries a file extension.
    /// </summary>
    public const string Audio_Turntable_start = "PackFolder/Sound/kaishi";
    public const string Audio_Turntable_process = "PackFolder/Sound/guocheng";
    public const string Audio_Turntable_end1 = "PackFolder/Sound/JieShu1";
    public const string Audio_Turntable_end2 = "PackFolder/Sound/JieShu2";

    /// <summary>
    /// ResourcesPath_ values end with a slash, so a file name can be appended directly, while
    /// ResourcesName_UISkin below is a bare name with no slash.
    /// </summary>
    public const string ResourcesPath_MapPath = "Prefabs/GamePre/MapPoint_1/";
    public const string ResourcesPath_MapPath_1 = "Prefabs/GamePre/Point_2/";
	// 装饰物
    public const string ResourcesName_UISkin = "UImainrole";
    public const string ResourcesPath_UISkin = "Prefabs/GameSkin/";
    public const string ResourcesPath_UITraining = "Prefabs/GamePre/UITraining/";
	//特效赛选
    public const string ResourcesPath_Effect = "Prefabs/GameEffect/";
    public const string ResourcesPath_MapJson = "MapJsonFile/";
    public const string ResourcesPath_PoolUI = "Prefabs/UIViewPool/";

    //道具音频
    public const string Audio_Props_Jump = "PackFolder/Sound/daoju_Jump";
    public const string Audio_Props_Safe_Emission = "PackFolder/Sound/daoju_Safe_Emission";
    public const string Audio_Props_Safe_On = "PackFolder/Sound/daoju_Safe_On";
    public const string Audio_Props_Shield_Off = "PackFolder/Sound/daoju_Shield_Off";
    public const string Audio_Props_Shield_On = "PackFolder/Sound/daoju_Shield_On";
    public const string Audio_Props_Slow_On = "PackFolder/Sound/daoju_Slow_On";

    //点音效
    public const string Audio_Level_Point = "PackFolder/Sound/Level_Point_Light";
    public const string Audio_Level_PointEnd = "PackFolder/Sound/Level_PointEnd_Light";

    //美术音频

    public const float audioVolume = 1f;
    /// <summary>
    /// All three volumes are 1, and CloneAndFlyEffect passes its own literal 1f to PlayEffectAudio
    /// instead of one of these.
    /// </summary>
    public const float soundVolume = 1f;
    public const float voiceVolume = 1f;

    //---颜色定义---
    public const string Color_Task_No_Need = "[4b4b4b]"; //暗灰 条件描述，左边key
    public const string Color_Task_No_Mine = "[ff3e37]"; //亮红 条件描述，右边当前数量
    /// <summary>
    /// Yes_Need, Ed and gang hold the same grey as Color_Task_No_Need, but changing one of them
    /// doesn't change the others.
    /// </summary>
    public const string Color_Task_Yes_Need = "[4b4b4b]"; //暗灰 条件描述，左边key
    public const string Color_Task_Yes_Mine = "[12bf54]"; //亮绿 条件描述，右边当前数量
    public const string Color_Task_Ed = "[4b4b4b]"; //灰 条件描述，左边key
    public const string Color_Task_gang = "[4b4b4b]"; //灰 条件描述，/
    /// <summary>
    /// Eight hex digits, which NGUI reads as RRGGBBAA, while the other colors here give only
    /// RRGGBB.
    /// </summary>
    public const string Color_EffectSpriteName = "[10BF53FF]"; //绿 条件描述，工具效果

    //内容颜色  描述内容
    public const string Color_Taskcontent_No = "[353535]"; //深灰
    /// <summary>
    /// Same value as Color_Task_Yes_Mine.
    /// </summary>
    public const string Color_Taskcontent_Yes = "[12bf54]"; //亮绿
    public const string Color_Taskcontent_Ed = "[ffffff]"; //白

    /// <summary>
    /// These pool values repeat their constant names.
    /// </summary>
    public const string UIPool_chapterItem_1 = "UIPool_chapterItem_1";
    public const string UIPool_lvlItem = "UIPool_lvlItem";

}
