/*
 * Keeps the player's ladder tier and a 15-row table: the player plus 14 opponents whose names,
 * icons and scores are made up and saved in prefs. Each OnRefreshTime event carries the current
 * DateTime, from which the module works out the weekly season number. When that number changes and
 * the ladder is unlocked, the old season is settled. Settlement picks a reward from the player's
 * rank zone, saves it for showing and pays it out. It then moves the tier or stars, resets the
 * scores and rebuilds the table, and finally raises refresh events for the views.
 */
using System;
using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// 天梯数据层: the player's tier (Ladder_Ladder) among PlayerCount players, the others simulated
/// locally; a season lasts a week (from Monday), and when the ladder is unlocked its end moves the
/// player up, keeps or drops the tier and leaves a reward to claim (ShowRewardID / ShowRewardType).
/// </summary>
public class LadderDataModule : IZDataInterface, ZEventExecute
{
    private const int PlayerCount = 15;
    private const int AIIconCount = 5;
    private static readonly DateTime SeasonStart = new DateTime(2018, 1, 1);    // a Monday

    public LadderDataElement LadderElement;
    public List<LadderPlayer> listPlayer = new List<LadderPlayer>();

    public LadderDataModule()
    {
        // The saved tier id, defaulting to 1, must be set before InitPlayers, because new
        // opponents' scores are based on this tier's instantScore.
        LadderElement = GetElement(ModulePrefs.GetInt(CommonDefine.Prefs_LadderID, 1));
        InitPlayers(false);
        // Season changes and the countdown are only checked when an OnRefreshTime event arrives
        // with a DateTime payload.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);
    }

    private LocalModels.LocalModelManager LocalModelM
    {
        get { return ZEntity<LocalModels.LocalModelManager>.GetEntity(); }
    }

    private LadderDataElement GetElement(int mID)
    {
        return new LadderDataElement(LocalModelM.GetLadder_LadderModelInstance().GetElementById(mID));
    }

    #region 玩家

    /// <summary>
    /// 本赛季玩家: the saved opponents (made anew when absent or for a new season) and the player, best score first
    /// </summary>
    private void InitPlayers(bool mNewSeason)
    {
        listPlayer.Clear();
        // Slots 1 to PlayerCount - 1 give 14 opponents; the player's row makes 15.
        for (int i = 1; i < PlayerCount; i++)
        {
            // Opponents are rebuilt for a new season, or when a slot has no saved score yet, as on
            // a first run; otherwise the saved ones are reused.
            if (mNewSeason || !ModulePrefs.HasKey(CommonDefine.Prefs_Ladder_AI_Score_ + i))
            {
                int baseScore = LadderElement.LadderData.instantScore;
                // Random.Range with ints excludes its upper bound, so names run from Player1000 to
                // Player9999 and icon numbers from 1 to AIIconCount.
                ModulePrefs.SetString(CommonDefine.Prefs_Ladder_AI_Name_ + i, "Player" + UnityEngine.Random.Range(1000, 10000));
                ModulePrefs.SetString(CommonDefine.Prefs_Ladder_AI_Icon_ + i, CommonDefine.field_Ladder_AI_Icon_ + UnityEngine.Random.Range(1, AIIconCount + 1));
                // With an instantScore of 100, the opponent's score is drawn from 50 to 200
                // inclusive.
                ModulePrefs.SetInt(CommonDefine.Prefs_Ladder_AI_Score_ + i, UnityEngine.Random.Range(baseScore / 2, baseScore * 2 + 1));
            }
            LadderPlayer ai = new LadderPlayer();
            ai.m_ID = i.ToString();
            ai.m_Name = ModulePrefs.GetString(CommonDefine.Prefs_Ladder_AI_Name_ + i, string.Empty);
            ai.icon = ModulePrefs.GetString(CommonDefine.Prefs_Ladder_AI_Icon_ + i, string.Empty);
            ai.m_Score = ModulePrefs.GetInt(CommonDefine.Prefs_Ladder_AI_Score_ + i, 0);
            listPlayer.Add(ai);
        }
        LadderPlayer me = new LadderPlayer();
        me.m_ID = "-1";
        me.m_Name = ModulePrefs.GetString(CommonDefine.Prefs_MyName, "Me");
        me.m_Score = ModulePrefs.GetInt(CommonDefine.Prefs_Ladder_SaveData_Score, 0);
        listPlayer.Add(me);
        // Sorting puts the highest score first; List.Sort is not stable, so rows with equal scores
        // may come out in any order, and this can change the player's rank.
        listPlayer.Sort((a, b) => b.m_Score.CompareTo(a.m_Score));
    }

    /// <summary>
    /// 我的名次 (1 = first)
    /// </summary>
    public int GetMyRanking()
    {
        // InitPlayers always adds the row with id "-1", so the rank runs from 1 to 15.
        return listPlayer.FindIndex(p => p.m_ID == "-1") + 1;
    }

    /// <summary>
    /// 我当前所在区域: promote, stay or drop
    /// </summary>
    public LadderReportType GetMyLadderType
    {
        get
        {
            int rank = GetMyRanking();
            // With upgradingNum 3 and staygradingNum 5, ranks 1 to 3 are Up, 4 to 8 are Stay and 9
            // to 15 are Down.
            if (rank <= LadderElement.LadderData.upgradingNum)
            {
                return LadderReportType.Up;
            }
            if (rank <= LadderElement.LadderData.upgradingNum + LadderElement.LadderData.staygradingNum)
            {
                return LadderReportType.Stay;
            }
            return LadderReportType.Down;
        }
    }

    #endregion

    /// <summary>
    /// 最高段位的星数
    /// </summary>
    public int LadderStar
    {
        get { return ModulePrefs.GetInt(CommonDefine.Prefs_Ladder_Star, 0); }
    }

    #region 赛季奖励

    public int ShowRewardID
    {
        // -1 means there is no reward to show; ShowRewardType uses -1 the same way, matching
        // LadderReportType's no-result value.
        get { return ModulePrefs.GetInt(CommonDefine.Prefs_Ladder_ShowRewardID, -1); }
    }

    public int ShowRewardType
    {
        get { return ModulePrefs.GetInt(CommonDefine.Prefs_Ladder_ShowRewardType, -1); }
    }

    public void SetShowRewardID(int mValue)
    {
        ModulePrefs.SetInt(CommonDefine.Prefs_Ladder_ShowRewardID, mValue);
    }

    public void SetShowRewardType(int mValue)
    {
        ModulePrefs.SetInt(CommonDefine.Prefs_Ladder_ShowRewardType, mValue);
    }

    public Ladder_Reward GetShowReward()
    {
        if (ShowRewardID == -1)
        {
            return null;
        }
        return LocalModelM.GetLadder_RewardModelInstance().GetElementById(ShowRewardID);
    }

    /// <summary>
    /// 结算前的段位
    /// </summary>
    public LadderDataElement GetShowRewardElement()
    {
        if (ShowRewardID == -1)
        {
            return null;
        }
        // This is the tier saved by EndSeason before the player moved, defaulting to 1.
        return GetElement(ModulePrefs.GetInt(CommonDefine.Prefs_Ladder_ShowRewardLadderID, 1));
    }

    #endregion

    public bool IsMainRedPoint
    {
        get { return ModulePrefs.GetBool(CommonDefine.Prefs_Ladder_RedPoint_RankingChange, false); }
    }

    public void SetIsMainRedPoint(bool mValue)
    {
        ModulePrefs.SetBool(CommonDefine.Prefs_Ladder_RedPoint_RankingChange, mValue);
        // Besides saving the flag, this broadcasts the new value so views can update their red
        // point.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Refresh_LadderMainRedPoint, mValue);
    }

    public bool GetLadderTask_isDone(int mTask)
    {
        return ModulePrefs.GetBool(CommonDefine.Prefs_Ladder_Task + mTask, false);
    }

    public void SetLadderTask_isDone(int mTask, bool mValue)
    {
        ModulePrefs.SetBool(CommonDefine.Prefs_Ladder_Task + mTask, mValue);
    }

    #region 赛季

    private void OnRefreshTime(object mNow)
    {
        DateTime now = (DateTime)mNow;
        // The season is the number of whole weeks from SeasonStart to today's date; for example,
        // 10 days later gives 10 / 7 = 1.43, which truncates to season 1.
        int season = (int)((now.Date - SeasonStart).TotalDays / 7);
        int savedSeason = ModulePrefs.GetInt(CommonDefine.Prefs_CurrentSeason, -1);
        // While the ladder is locked, the saved season is left alone, so the change is applied on
        // a later tick once it unlocks. A first season (saved -1) is only recorded, with no
        // settlement. A gap of several weeks still settles once.
        if (season != savedSeason && GameDataModule.IsUnlockGameLadder())
        {
            if (savedSeason != -1)
            {
                EndSeason();
            }
            ModulePrefs.SetInt(CommonDefine.Prefs_LastSeason, savedSeason);
            ModulePrefs.SetInt(CommonDefine.Prefs_CurrentSeason, season);
        }
        // This counts the seconds to the next season's start; at noon on day 10 of season 1, which
        // ends at day 14, it gives 3.5 days, or 302400. It is sent on every tick, locked or not.
        int left = (int)(SeasonStart.AddDays((season + 1) * 7) - now).TotalSeconds;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Ladder_PerSecond, left);
    }

    /// <summary>
    /// 赛季结算: reward by zone, tier change, then a new table of players
    /// </summary>
    private void EndSeason()
    {
        // The zone must be read from the old table, before InitPlayers(true) replaces it below.
        LadderReportType type = GetMyLadderType;
        Ladder_Reward reward = type == LadderReportType.Up ? LadderElement.GetUpReward
            : type == LadderReportType.Stay ? LadderElement.GetStayReward : LadderElement.GetDownReward;

        // The pre-settlement tier id is saved so that GetShowRewardElement can show the tier the
        // reward was earned in.
        ModulePrefs.SetInt(CommonDefine.Prefs_Ladder_ShowRewardLadderID, LadderElement.LadderData.ID);
        SetShowRewardID(reward.ID);
        SetShowRewardType((int)type);
        // reward.gold is passed as the star currency and reward.diamond as Diamonds.
        ViewTools.DoConsumption(reward.gold, CurrencyType.star);
        ViewTools.DoConsumption(reward.diamond, CurrencyType.Diamonds);

        int ladderID = LadderElement.LadderData.ID;
        int star = LadderStar;
        // Going Up at the top tier adds a star instead of a tier. Going Down spends a star first,
        // then drops a tier, never below 1; at the top tier with 2 stars, Down leaves 1 star and
        // the same tier.
        if (type == LadderReportType.Up)
        {
            if (LadderElement.IsHightLadder())
            {
                star++;
            }
            else
            {
                ladderID++;
            }
        }
        else if (type == LadderReportType.Down)
        {
            if (star > 0)
            {
                star--;
            }
            else if (ladderID > 1)
            {
                ladderID--;
            }
        }
        ModulePrefs.SetInt(CommonDefine.Prefs_LadderID, ladderID);
        ModulePrefs.SetInt(CommonDefine.Prefs_Ladder_Star, star);
        ModulePrefs.SetInt(CommonDefine.filed_CanShowStartUpEffect, 0);
        LadderElement = GetElement(ladderID);

        // The player's score is cleared before InitPlayers(true), so the player's row starts at 0
        // and opponents are drawn around the new tier's instantScore, which was set just above.
        ModulePrefs.SetInt(CommonDefine.Prefs_Ladder_SaveData_Score, 0);
        InitPlayers(true);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshLadderID, LadderElement);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshLadderRanking, listPlayer);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_Refresh_LadderShowRewardI, ShowRewardID);
        SetIsMainRedPoint(true);
    }

    #endregion

    public string GetName()
    {
        return DataNames.LadderDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
}
