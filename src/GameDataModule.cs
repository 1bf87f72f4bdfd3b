/*
 * Holds the player's game state: what belongs to the current run is kept in fields, and what lasts
 * between sessions is stored through PlayerPrefs or ModulePrefs. Run distance, box count and gold
 * count go through setters that call updateAllCount, which rebuilds the score and publishes it to
 * both event systems. Battle start and pickup events arrive through OperateEvent for the ids
 * registered in RegisterEvents, and the daily time tick and share success arrive through
 * EventDispatcher triggers subscribed in the constructor. Daily features compare either a day
 * index since 1970 or a stored year_month_day string against the current one. HomepageGiftInfo is
 * a separate plain holder of gift ids and display timing.
 */
using System;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// Plain data holder; ToString prints only isOpen, limitTime and nextShowTime, never the two id
/// lists, e.g. "True ,30 , 0".
/// </summary>
public class HomepageGiftInfo
{
    public List<int> IDs = new List<int>();
    public List<int> SortIDs = new List<int>();
    public bool isOpen;
    public int limitTime;
    public int nextShowTime;

    public override string ToString()
    {
        return string.Format("{0} ,{1} , {2}", isOpen, limitTime, nextShowTime);
    }
}

public class GameDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// Raw distance of the current run; battle start zeroes this field directly, and the Distance
    /// setter is the path that also recomputes the score.
    /// </summary>
    private float _distance;
    private int m_boxCount;
    private int m_goldCount;
    private string myName;
    /// <summary>
    /// Number of consecutive runs whose Distance fell below the cannon config's limite_score; kept
    /// only in memory, so it starts at zero each session.
    /// </summary>
    private int _continueLowScoreNum;
    private int turnTableTimes;
    public int OldDiamonCount; //钻石原本数量
    public int OldStarCount; //星原本数量
    private int fatiguePoint;
    public int tempBoardCount;
    /// <summary>
    /// Whole days since 1970-01-01 as of the last OnRefreshTime tick; stays -1 until the first
    /// tick, and CanShareReward treats -1 as unknown.
    /// </summary>
    public int today = -1;
    private int m_openViewModuleNeedMinBoardCount = 5;
    private int shareDay;
    /// <summary>
    /// Score pieces used by updateAllCount: m_allcount is the published total, saveCount the base
    /// score at the previous call, doubleCount the accumulated bonus.
    /// </summary>
    private float m_allcount;
    private float saveCount;
    private float doubleCount;
    public float playerPosition_Y;
    private bool isEquipShield;
    private bool isDoubleGold;
    private bool isSafeCannon;
    private bool isDoubleScore;
    private bool isSpring;
    public bool isMaxScore;
    private const string Key_Diamond = "Diamond";
    private const int DefaultValue_Diamond = 0;
    public bool isRespawn;
    public bool isRespawnVideo;
    public static bool isCanShowBanner;
    public GameStartViewModule.ViewState curViewState;
    /// <summary>
    /// Static and reset to 99 by every constructor; a value of 0 makes IsCanVideoRespawn always
    /// true and VideoRespawnOnce do nothing.
    /// </summary>
    public static int videoRespawnTimes;//复活视频请求次数
    public int MainUIState;
    /// <summary>
    /// Dis_Rate is loaded before any score is computed, and diamond and star counts are snapshotted
    /// so the Old* fields start equal to the stored values.
    /// </summary>
    public GameDataModule()
    {
        videoRespawnTimes = 99;
        Dis_Rate = GetDis_Rate();
        OldDiamonCount = GetDiamond();
        OldStarCount = StarCount;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ShareSucc, e_ShareSucc);
    }

    /// <summary>
    /// mNow must be a boxed DateTime or the cast throws; the day index truncates, so 2.9 days after
    /// the epoch gives 2, and earlier times clamp to 0.
    /// </summary>
    private void OnRefreshTime(object mNow)
    {
        var now = (DateTime)mNow;

        var day = (now - _epoch).Days;
        if (day <= 0)
        {
            day = 0;
        }
        today = day;
        // A new day: the video respawns go back to the config's number, once the config has loaded
        if (WWW_JsonData.IsLoadJson && IsNewDay_T(NewDay.VideoRespawnDay))
        {
            // The date is stored before the count is reset, so later ticks on the same calendar
            // date skip the reset.
            SetNewData_T(NewDay.VideoRespawnDay);
            ClearVideoRespawnTimes();
        }
    }

    /// <summary>
    /// The reward check runs before SetShareDay, because recording today first would make
    /// CanShareReward false; the share day is recorded even when no reward was given, and becomes
    /// -1 if no tick has arrived yet.
    /// </summary>
    private void e_ShareSucc(object mValue)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.fenxiangchenggong);
        if (CanShareReward())
        {
            ViewTools.DoConsumption(10, CurrencyType.Diamonds);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ShareSucc_Effect);
        }

        SetShareDay(today);
    }

    private DateTime _epoch = new DateTime(1970, 1, 1);
    /// <summary>
    /// Reads the stored name on every access and returns an empty string when none was saved; the
    /// myName field only holds the last value read.
    /// </summary>
    public string MyName
    {
        get
        {
            myName = ModulePrefs.GetString(CommonDefine.Prefs_MyName, string.Empty);
            return myName;
        }
    }

    public void SetMyName(string mName)
    {
        ModulePrefs.SetString(CommonDefine.Prefs_MyName, mName);
    }

    public float Distance
    {
        get { return _distance; }
        set
        {
            _distance = value;
            updateAllCount();
        }
    }

    public int roleLvl = 1; //主角等级
    /// <summary>
    /// Multiplier applied to distance in updateAllCount; SetDis_Rate updates both this field and
    /// the stored value.
    /// </summary>
    public float Dis_Rate = 1f;

    /// <summary>
    /// Setting gold also reruns updateAllCount, so the score is republished on every pickup even
    /// though gold is not in the formula.
    /// </summary>
    public int GoldCount
    {
        set
        {
            m_goldCount = value;
            updateAllCount();
        }
        get { return m_goldCount; }
    }

    public int NextDayGiftState
    {
        get { return PlayerPrefs.GetInt("NextDayGiftState", 0); }
        set { PlayerPrefs.SetInt("NextDayGiftState", value); }
    }

    public int StarCount
    {
        get { return PlayerPrefs.GetInt("StarCount", 0); }
    }

    /// <summary>
    /// OldStarCount is taken before the new count is written. Each milestone is checked on its own,
    /// so a count of 250 makes the first-time send call for star_50, star_100 and star_200.
    /// </summary>
    public void SetStarCount(int count)
    {
        OldStarCount = StarCount;
        PlayerPrefs.SetInt("StarCount", count);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshStar, count);
        if (count >= 50)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.star_50);
        }

        if (count >= 100)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.star_100);
        }

        if (count >= 200)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.star_200);
        }

        if (count >= 500)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.star_500);
        }

        if (count >= 1000)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.star_1000);
        }

        if (count >= 2000)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.star_2000);
        }
    }

    public int FatiguePoint
    {
        get { return 10; }
    }

    public bool SetFatiguePoint(int mValue)
    {
        return true;
    }

    /// <summary>
    /// Appends "_" plus the id to the stored list, which defaults to "2"; the first call with 5
    /// stores "2_5", and there is no duplicate check, so saving 5 again stores "2_5_5".
    /// </summary>
    public void SaveUnlockId(int id)
    {
        var unlockIdText = PlayerPrefs.GetString("RoleUnlockIds", "2") + "_" + id;
        PlayerPrefs.SetString("RoleUnlockIds", unlockIdText);
    }

    /// <summary>
    /// 获取解锁角色的ID列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetRoleUnlockIdList
    {
        // Splits the stored text on '_' and parses each piece with int.Parse, which throws
        // FormatException on an empty or non-numeric piece; with nothing stored it returns [2].
        get
        {
            List<int> unlockIds = new List<int>();
            var unlockIdText = PlayerPrefs.GetString("RoleUnlockIds", "2");
            var strList = unlockIdText.Split('_');
            for (var i = 0; i < strList.Length; i++)
            {
                unlockIds.Add(int.Parse(strList[i]));
            }

            return unlockIds;
        }
    }

    /// <summary>
    /// 获取未解锁的角色的ID列表
    /// </summary>
    /// <returns></returns>
    public List<int> RoleLockIds
    {
        // Considers only ids 2 through GetRoleCount(), so id 1 is never reported as locked; with 4
        // roles and "2_4" stored the result is [3].
        get
        {
            var unlockIds = GetRoleUnlockIdList;
            var lockList = new List<int>();
            for (var i = 2; i <= GetRoleCount(); i++)
            {
                if (!unlockIds.Contains(i))
                {
                    lockList.Add(i);
                }
            }

            return lockList;
        }
    }

    /// <summary>
    /// 上次玩使用的角色Id
    /// </summary>
    public int LastPlayRoleId
    {
        get { return PlayerPrefs.GetInt("LastPlayRoleId", 1); }
        set { PlayerPrefs.SetInt("LastPlayRoleId", value); }
    }

    /// <summary>
    /// 获取角色总数量
    /// </summary>
    /// <returns></returns>
    public int GetRoleCount()
    {
        // The role count is the number of rows in the Gift_Sheet1 table.
        return ZEntity<LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance().GetAllElements().Count;
    }

    /// <summary>
    /// 获取礼包的数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Gift_Sheet1 GetGiftDataById(int id)
    {
        return ZEntity<LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance().GetElementById(id);
    }

    public int BoxCount
    {
        set
        {
            m_boxCount = value;
            updateAllCount();
        }
        get { return m_boxCount; }
    }

    /// <summary>
    /// Each assignment also sends a Play_Game analytics event carrying the new value as text.
    /// </summary>
    public int BoardCount
    {
        get { return PlayerPrefs.GetInt("BoardCount", 0); }
        set
        {
            PlayerPrefs.SetInt("BoardCount", value);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Play_Game, value.ToString());
        }
    }

    #region 分享看广告

    /// <summary>
    /// 最后分享的天数
    /// </summary>
    /// <value> -1 代表当前没网络</value>
    public int ShareDay
    {
        get
        {
            shareDay = ModulePrefs.GetInt(CommonDefine.field_ShareDay, 0);
            return shareDay;
        }
    }

    public void SetShareDay(int mValue)
    {
        ModulePrefs.SetInt(CommonDefine.field_ShareDay, mValue);
    }

    /// <summary>
    /// 是否可以领取今日分享的奖励
    /// </summary>
    /// <returns></returns>
    public bool CanShareReward()
    {
        // All three must hold: local time is available, a day has been computed, and the last
        // share day differs from today. With today 100 and ShareDay 99 this is true; after
        // sharing, ShareDay is 100 and it stays false until the tick advances today.
        return LocalTime.HaveLocal && ShareDay != today && today != -1;
    }

    #endregion

    #region 赋值总距离

    public float AllCount
    {
        get { return m_allcount; }
    }

    public void InitDoubleCount()
    {
        saveCount = 0;
        doubleCount = 0;
    }

    /// <summary>
    /// Base score is Distance/3*Dis_Rate; while double score is on, the base gained since the
    /// previous call is added again to doubleCount. With Dis_Rate 1: Distance 30 gives total 10;
    /// doubling on, Distance 60 gives doubleCount 10 and total 30; doubling off, Distance 90 gives
    /// total 40. InitDoubleCount zeroes both parts; otherwise they carry from call to call.
    /// </summary>
    public void updateAllCount()
    {
        if (PlayerController.instance != null)
        {
            // Caches the player's height whenever a controller exists; the value is kept from the
            // last call when it does not.
            playerPosition_Y = PlayerController.instance.transform.position.y;
        }

        if (IsDoubleScore)
        {
            doubleCount += Distance / 3 * Dis_Rate - saveCount;
        }
        m_allcount = Distance / 3 * Dis_Rate + doubleCount;

        saveCount = Distance / 3 * Dis_Rate;
        // Two notifications go out: a ZEventManager event with no payload, and a dispatcher
        // trigger carrying the new total.
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_SCORE, null));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_UpdateAllCount, m_allcount);
    }

    #endregion

    /// <summary>
    /// Static, so every instance shares one pending id; -1 until SetRoleReadyToUnlockID sets it.
    /// </summary>
    public static int roleReadyToUnlockID = -1;

    public int RoleReadyToUnlockID
    {
        get { return roleReadyToUnlockID; }
    }

    public void SetRoleReadyToUnlockID(int mID)
    {
        roleReadyToUnlockID = mID;
    }

    /// <summary>
    /// Gates apply in order: ads removed means no ad; a just-finished respawn video clears the flag
    /// and skips this one call; then the shop's IAP element decides, or the fallback rules apply.
    /// With adFrame 3, tempBoardCount 6 shows an ad and 7 does not.
    /// </summary>
    public void ShowAd()
    {
        if (!IsShowRemoveAD()) return;
        if (isRespawnVideo)
        {
            isRespawnVideo = false;
            return;
        }

        var sessionBoardCount = tempBoardCount;

        var iapElement = ShopDataModule.GetCurIapElement();
        if (iapElement != null)
        {
            if (!iapElement.isInterail) return;
            if (GetGameTimes() < iapElement.adStart) return;
            // Returning on adFrame 0 keeps the modulo below from dividing by zero.
            if (iapElement.adFrame == 0) return;
            if (sessionBoardCount % iapElement.adFrame == 0)
            {
                ShowADRightNow();
            }
        }
        else
        {
            // The fallback compares the last digit of tempBoardCount with three GameDefine values,
            // and switches to a second set once the lifetime BoardCount reaches ShowAD_BoardCount.
            if (BoardCount < GameDefine.ShowAD_BoardCount)
            {
                if (sessionBoardCount % 10 == GameDefine.ShowAD_1_1 ||
                    sessionBoardCount % 10 == GameDefine.ShowAD_1_2 ||
                    sessionBoardCount % 10 == GameDefine.ShowAD_1_3)
                {
                    ShowADRightNow();
                }
            }
            else
            {
                if (sessionBoardCount % 10 == GameDefine.ShowAD_2_1 ||
                    sessionBoardCount % 10 == GameDefine.ShowAD_2_2 ||
                    sessionBoardCount % 10 == GameDefine.ShowAD_2_3)
                {
                    ShowADRightNow();
                }
            }
        }
    }


    /// <summary>
    /// Acts only for channel 0. When the interstitial is not ready it requests a load instead, so
    /// nothing is shown on this call; the shown-ads counter grows only when an ad is actually
    /// shown.
    /// </summary>
    private void ShowADRightNow()
    {
        if (UmengUtils.m_builder.m_channel == 0)
        {
            if (MimoSdk.Instance.isInterstitialReady())
            {
                MimoSdk.Instance.showInterstitial();
                UmengUtils.m_builder.SendMessageByID(GAEventType.SHOWADS);
                AddAD_interailTimes();
            }
            else
            {
                MimoSdk.Instance.loadInterstitial();
            }
        }
    }

    public bool IsEquipShield
    {
        get { return isEquipShield; }
    }

    /// <summary>
    /// The shield, double gold and double score setters each fire a refresh event; SetIsSafeCannon
    /// and SetIsSpring only store the flag.
    /// </summary>
    public void SetIsEquipShield(bool mValue)
    {
        isEquipShield = mValue;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_IsEquipShield, mValue);
    }

    public bool IsDoubleGold
    {
        get { return isDoubleGold; }
    }

    public void SetIsDoubleGold(bool mValue)
    {
        isDoubleGold = mValue;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshDoubleGold, isDoubleGold);
    }

    public bool IsSafeCannon
    {
        get { return isSafeCannon; }
    }

    public void SetIsSafeCannon(bool mValue)
    {
        isSafeCannon = mValue;
    }

    public bool IsDoubleScore
    {
        get { return isDoubleScore; }
    }

    public void SetIsDoubleScore(bool mValue)
    {
        isDoubleScore = mValue;

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshDoubleScore, isDoubleScore);
    }

    public bool IsSpring
    {
        get { return isSpring; }
    }

    public void SetIsSpring(bool mValue)
    {
        isSpring = mValue;
    }

    public string GetName()
    {
        return DataNames.GAME;
    }

    public int HistoryScore()
    {
        return PlayerPrefs.GetInt("HistoryScore", 0);
    }

    public int GetMaxScore()
    {
        return PlayerPrefs.GetInt("MaxScore_hn", 0);
    }

    /// <summary>
    /// Only a strictly higher score is saved; an equal score leaves isMaxScore unchanged, and this
    /// class only ever sets isMaxScore to true.
    /// </summary>
    public void SetMaxScore(int ss)
    {
        if (GetMaxScore() < ss)
        {
            isMaxScore = true;
            PlayerPrefs.SetInt("MaxScore_hn", ss);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Play_HighScore, ss.ToString());
        }
    }

    /// <summary>
    /// Stays true while the stored history score is 0, including after ResetHistoryscore.
    /// </summary>
    public bool IsFirstGame()
    {
        return HistoryScore() == 0;
    }

    /// <summary>
    /// AllCount is truncated before comparing, so 42.9 counts as 42. The low-score streak is judged
    /// on Distance, not on the score.
    /// </summary>
    public bool SaveHistoryScore()
    {
        var isHigherScore = false;

        var sScore = PlayerPrefs.GetInt("HistoryScore", 0);

        if (sScore < (int) AllCount)
        {
            PlayerPrefs.SetInt("HistoryScore", (int) AllCount);
            isHigherScore = true;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshHistoryScore, (int) AllCount);
        }

        if (Distance < getConfigData().limite_score)
        {
            _continueLowScoreNum += 1;
        }
        else
        {
            _continueLowScoreNum = 0;
        }

        return isHigherScore;
    }

    /// <summary>
    /// Same flow as SaveHistoryScore, but the score is the ladder's instantScore plus one instead
    /// of AllCount.
    /// </summary>
    public bool SaveHistoryScore_Test()
    {
        var isHigherScore = false;

        var sScore = PlayerPrefs.GetInt("HistoryScore", 0);
        var curScore = ModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore+1;
        if (sScore < curScore)
        {
            PlayerPrefs.SetInt("HistoryScore", curScore);
            isHigherScore = true;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshHistoryScore, curScore);
        }

        if (Distance < getConfigData().limite_score)
        {
            _continueLowScoreNum += 1;
        }
        else
        {
            _continueLowScoreNum = 0;
        }

        return isHigherScore;
    }

    public void ResetHistoryscore()
    {
        PlayerPrefs.SetInt("HistoryScore", 0);
    }
    /// <summary>
    /// 是否读取简易即时波
    /// </summary>
    /// <returns></returns>
    public bool isReadSimpleWave()
    {
        if (_continueLowScoreNum >= getConfigData().continue_time)
        {
            _continueLowScoreNum = 0;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取炮的配置
    /// </summary>
    /// <returns></returns>
    public LocalModels.Bean.Cannon_config getConfigData()
    {
        // The cannon config always comes from the row with id 1.
        return ZEntity<LocalModelManager>.GetEntity().GetCannon_configModelInstance().GetElementById(1);
    }

    #region 礼包

    #region 限时礼包

    /// <summary>
    /// 当前礼包序号
    /// </summary>
    public int CurrentPackageID
    {
        get { return PlayerPrefs.GetInt("CurrentPackageID", 1); }
        set { PlayerPrefs.SetInt("CurrentPackageID", value); }
    }

    /// <summary>
    /// 礼包时间限制
    /// </summary>
    public int PackageTimeInterval
    {
        // The Time value of the Timegift row for CurrentPackageID, used by the methods below as
        // minutes after the last login.
        get
        {
            return ZEntity<LocalModelManager>.GetEntity().GetTimegift_TimeModelInstance()
                .GetElementById(CurrentPackageID).Time;
        }
    }

    /// <summary>
    /// 是否可以领取当前礼包
    /// </summary>
    /// <returns></returns>
    public bool IsCanPackage()
    {
        // The gift becomes available at the last login time plus PackageTimeInterval minutes; this
        // is true once the span from now to that moment is zero or less.
        var result = false;

        var availableTime = ModuleManager.GetExcelDataModule().GetLastLoginTime().AddMinutes(PackageTimeInterval);
        var ts = DateTimeTool.TimeSpanForDateTime(DateTimeTool.NowTime, availableTime);

        if (ts <= TimeSpan.Zero)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// 是否领取完所有限制礼包
    /// </summary>
    /// <returns></returns>
    public bool IsFinishPackage()
    {
        var result = false;

        // Finished means the current id has passed the last row; with 3 rows, id 4 is finished.
        if (CurrentPackageID >
            ZEntity<LocalModelManager>.GetEntity().GetTimegift_TimeModelInstance().GetAllElements().Count)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// 限时礼包的时间
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetPackageTimeSpan()
    {
        var availableTime = ModuleManager.GetExcelDataModule().GetLastLoginTime().AddMinutes(PackageTimeInterval);
        return DateTimeTool.TimeSpanForDateTime(DateTimeTool.NowTime, availableTime);
    }

    #endregion

    #region 次日礼包

    /// <summary>
    /// On first use, when the stored value is empty, the current time is saved as text; the value
    /// is then re-read, so every call returns the time parsed back from that stored string.
    /// </summary>
    public DateTime GetFirstLoginTime()
    {
        var time = PlayerPrefs.GetString("FirstLoginTime");

        if (time == string.Empty)
        {
            PlayerPrefs.SetString("FirstLoginTime", DateTimeTool.DateTimeToString(DateTimeTool.NowTime));
        }

        time = PlayerPrefs.GetString("FirstLoginTime");
        return DateTimeTool.StringToDateTime(time);
    }

    /// <summary>
    /// 是否第二天了
    /// </summary>
    /// <returns></returns>
    public bool IsNextDay()
    {
        var result = false;

        // Uses 24 hours after the first login, not the next calendar date.
        var nextDayTime = GetFirstLoginTime().AddHours(24);
        var ts = DateTimeTool.TimeSpanForDateTime(DateTimeTool.NowTime, nextDayTime);

        if (ts <= TimeSpan.Zero)
        {
            result = true;
        }

        return result;
    }

    public TimeSpan GetNextDayTimeSpan()
    {
        var nextDayTime = GetFirstLoginTime().AddHours(24);
        return DateTimeTool.TimeSpanForDateTime(DateTimeTool.NowTime, nextDayTime);
    }

    /// <summary>
    /// 今日是否可以预领取次日礼包
    /// </summary>
    public bool PullNextDay
    {
        // Stored as 1 or 0; any nonzero stored value reads back as true.
        set { PlayerPrefs.SetInt("PullNextDay", value == true ? 1 : 0); }
        get { return PlayerPrefs.GetInt("PullNextDay", 0) == 0 ? false : true; }
    }

    #endregion

    #region 评价礼包

    /// <summary>
    /// 是否已经评价
    /// </summary>
    public bool IsRated
    {
        set { PlayerPrefs.SetInt("IsRated", value == true ? 1 : 0); }
        get { return PlayerPrefs.GetInt("IsRated", 0) == 0 ? false : true; }
    }

    #endregion

    #region 角色解锁

    /// <summary>
    /// True when any locked role's NeedStar is at most StarCount. RoleLockIds rebuilds its list
    /// from prefs and the table on every access in the loop.
    /// </summary>
    public bool IsHaveUnlocked()
    {
        for (var i = 0; i < RoleLockIds.Count; i++)
        {
            var gift = GetGiftDataById(RoleLockIds[i]);
            if (gift.NeedStar <= StarCount) //解锁的星数等于所需星数时解锁
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scans in ascending id order and returns the first affordable role's ID, or 0 when none
    /// qualifies.
    /// </summary>
    public int FirstCanUnlockId()
    {
        for (var i = 0; i < RoleLockIds.Count; i++)
        {
            var gift = GetGiftDataById(RoleLockIds[i]);
            if (gift.NeedStar <= StarCount) //解锁的星数等于所需星数时解锁
            {
                return gift.ID;
            }
        }

        return 0;
    }

    #endregion

    #region 分享礼包

    /// <summary>
    /// 是否已经分享
    /// </summary>
    public bool IsShare
    {
        set { PlayerPrefs.SetInt("IsShare", value == true ? 1 : 0); }
        get { return PlayerPrefs.GetInt("IsShare", 0) == 0 ? false : true; }
    }

    #endregion

    #endregion end

    #region 监听事件

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.EventBattleStart, this);
        eventSystem.EventRegister((int)ZEventType.Event_GetBox, this);
        eventSystem.EventRegister((int)ZEventType.Event_GetGold, this);
        eventSystem.EventRegister((int)ZEventType.Event_GetStar, this);
    }

    /// <summary>
    /// Pickup payloads must be boxed ints and are assigned as totals, not added. At battle start
    /// the distance is zeroed without a recompute, then the BoxCount and GoldCount setters each
    /// rebuild the score.
    /// </summary>
    public void OperateEvent(ZEventData eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int) ZEventType.EventBattleStart:
                _distance = 0;
                BoxCount = 0;
                GoldCount = 0;
                break;
            case (int) ZEventType.Event_GetBox:
                BoxCount = (int) eventObject.m_eventObject;
                break;
            case (int) ZEventType.Event_GetGold:
                GoldCount = (int) eventObject.m_eventObject;
                break;
            case (int) ZEventType.Event_GetStar:
                SetStarCount((int) eventObject.m_eventObject);
                break;
            default:
                break;
        }
    }

    #endregion

    #region 钻石

    public BoxDataModule BoxDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule); }
    }

    /// <summary>
    /// 获取钻石
    /// </summary>
    public int GetDiamond()
    {
        return ModulePrefs.GetInt(Key_Diamond, DefaultValue_Diamond);
    }

    /// <summary>
    /// 改变钻石数目
    /// </summary>
    /// <param name="val">Value.</param>
    public void ChangeDiamond(int val)
    {
        // A negative val spends diamonds, and the total is floored at 0: with 5 held, val -8
        // stores 0. The event carries the new total.
        OldDiamonCount = GetDiamond();
        int diamonds = GetDiamond();
        diamonds += val;

        if (diamonds < 0)
        {
            diamonds = 0;
        }

        ModulePrefs.SetInt(Key_Diamond, diamonds);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_diamond, diamonds);
    }

    #endregion


    public ThemeDataModule ThemeDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ThemeDataModule>(DataNames.Theme); }
    }

    #region

    /// <summary>
    /// Ads count as shown while the stored "RemovedID" value is 0.
    /// </summary>
    public static bool IsShowRemoveAD()
    {
        return ModulePrefs.GetInt("RemovedID") == 0;
    }

    /// <summary>
    /// Saves the removal flag, notifies listeners, then removes the current banner.
    /// </summary>
    public void RemoveADSucess()
    {
        ModulePrefs.SetInt("RemovedID", 1);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RemoveADSucess, 1);
        ADBannerManager.Instance.DestoryBannerRightNow();
    }

    #endregion

    #region 积累

    /// <summary>
    /// Read, increment and write of a lifetime counter of interstitials shown.
    /// </summary>
    public static void AddAD_interailTimes()
    {
        ModulePrefs.SetInt("AD_Interail_Times", GetAD_interailTimes() + 1);
    }

    public static int GetAD_interailTimes()
    {
        return ModulePrefs.GetInt("AD_Interail_Times");
    }

    #endregion

    /// <summary>
    /// False while the tips UI exists and its object is active, true otherwise.
    /// </summary>
    public bool IsSliderEffect()
    {
        var tips = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<TipsUIViewModule>(ViewNames.TipsUI);
        if (tips.Self != null && tips.Self.gameObject.activeSelf)
        {
            return false;
        }

        return true;
    }

    #region 主UI，显示按钮

    /// <summary>
    /// IsUnlockMainBtn always returns false for OptionsView, so only the role, store and theme
    /// buttons can make this true.
    /// </summary>
    public static bool IsUnlockMainBtn_One()
    {
        return IsUnlockMainBtn(GameStartViewModule.ViewState.RoleView) ||
               IsUnlockMainBtn(GameStartViewModule.ViewState.StoreView) ||
               IsUnlockMainBtn(GameStartViewModule.ViewState.ThemeView) ||
               IsUnlockMainBtn(GameStartViewModule.ViewState.OptionsView)
        ;
    }

    public static bool IsUnlockMainBtn(GameStartViewModule.ViewState vs)
    {
        if (vs == GameStartViewModule.ViewState.OptionsView)
        {
            return false;
        }

        // The key is "btn_" plus the enum name, e.g. "btn_StoreView".
        return ModulePrefs.GetInt("btn_" + vs.ToString(), 0) == 1;
    }

    public static void UnlockMainBtn(GameStartViewModule.ViewState vs)
    {
        ModulePrefs.SetInt("btn_" + vs.ToString(), 1);
        // Unlocking the store button also calls ShopDataModule.OnResume.
        if (vs == GameStartViewModule.ViewState.StoreView)
        {
            ShopDataModule.OnResume();
        }
    }

    #endregion

    #region 主游戏，次数，统计次数

    public static int GetGameTimes()
    {
        return ModulePrefs.GetInt("Main_Game_");
    }

    /// <summary>
    /// Increments the lifetime game counter, checks it for milestones, then separately increments
    /// the counter used for the IAP gift.
    /// </summary>
    public static void SetGameTimes()
    {
        var gameTimes = GetGameTimes() + 1;
        ModulePrefs.SetInt("Main_Game_", gameTimes);
        CheckPlayTimes(gameTimes);
        //充值礼包 play game 每+1
        ModulePrefs.SetInt("Main_Game_Iap_", GetGameTimes_Iap() + 1);
    }

    public static int GetGameTimes_Iap()
    {
        return ModulePrefs.GetInt("Main_Game_Iap_");
    }

    /// <summary>
    /// Exact equality, so events fire only when the count is 3, 5, 6 or 100.
    /// </summary>
    public static void CheckPlayTimes(float pt)
    {
        if (pt == 3)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.play_game_3);
        }

        if (pt == 5)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.play_game_5);
        }

        if (pt == 6)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.play_game_6);
        }

        if (pt == 100)
        {
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.play_game_100);
        }
    }

    #endregion

    public static bool IsUnlockBoxColumn()
    {
        return ModulePrefs.GetInt("Main_Game_BoxColumn") == 1;
    }

    public static void UnlockBoxColumn()
    {
        ModulePrefs.SetInt("Main_Game_BoxColumn", 1);
    }

    public static bool IsUnlockGameLadder()
    {
        return false;
    }

    public static void UnlockGameLadder()
    {
        ModulePrefs.SetInt("Main_Game_Ladder", 1);
    }

    /// <summary>
    /// Requires local time and a ladder ShowRewardID of -1.
    /// </summary>
    public bool canOpenLadderUp
    {
        get
        {
            return LocalTime.HaveLocal &&
                   ModuleManager.GetLadderDataModule().ShowRewardID == -1;
        }
    }
    #region 视频抢红包

    /// <summary>
    /// When nothing is stored, the count defaults to videoRespawnTimes, so with the constructor's
    /// 99 a fresh install has respawns available.
    /// </summary>
    public static bool IsCanVideoRespawn()
    {
        if (videoRespawnTimes == 0)
            return true;
        return ModulePrefs.GetInt("VideoRespawn_", videoRespawnTimes) > 0;
    }

    /// <summary>
    /// Decrements the stored count but not below 0, and writes the value even when it is already 0.
    /// </summary>
    public static void VideoRespawnOnce()
    {
        if (videoRespawnTimes == 0)
            return;
        var timesLeft = ModulePrefs.GetInt("VideoRespawn_", videoRespawnTimes);
        if (timesLeft > 0)
        {
            timesLeft--;
        }

        ModulePrefs.SetInt("VideoRespawn_", timesLeft);
    }

    /// <summary>
    /// Refills the stored count to videoRespawnTimes; OnRefreshTime calls this on a new day.
    /// </summary>
    public static void ClearVideoRespawnTimes()
    {
        ModulePrefs.SetInt("VideoRespawn_", videoRespawnTimes);
    }

    #endregion

    public static bool IsNewDay_T(NewDay nd)
    {
        // The date text is year_month_day with no zero padding, taken from LocalTime.now rather
        // than the tick's DateTime; the key is the enum member's name.
        var date = string.Format("{0}_{1}_{2}", LocalTime.now.Year, LocalTime.now.Month, LocalTime.now.Day);
        if (ModulePrefs.GetString(nd.ToString()) != date)
        {
            return true;
        }

        return false;
    }

    public static void SetNewData_T(NewDay nd)
    {
        var date = string.Format("{0}_{1}_{2}", LocalTime.now.Year, LocalTime.now.Month, LocalTime.now.Day);
        // Writes only when the stored date differs, so repeated calls on the same date change
        // nothing.
        if (ModulePrefs.GetString(nd.ToString()) != date)
        {
            ModulePrefs.SetString(nd.ToString(), date);
        }
    }

    public float GetDis_Rate()
    {
        return ModulePrefs.Getfloat("Dis_Rate_", 1f);
    }

    public void SetDis_Rate(float r)
    {
        ModulePrefs.Setfloat("Dis_Rate_", r);
        Dis_Rate = r;
    }

    public static int GetGameStartTimes()
    {
        // Lifetime count of game starts, incremented by GameStart.
        return ModulePrefs.GetInt("GameStart_Times_20180417");
    }

    public static void GameStart()
    {
        ModulePrefs.SetInt("GameStart_Times_20180417", GetGameStartTimes() + 1);
    }

    public LevelDataModule LevelDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LevelDataModule>(DataNames.LEVEL); }
    }

    #region vipLibao

    /// <summary>
    /// Vip权限状态
    /// </summary>
    /// <returns>未设置时为0，存值为0时为1，否则为2</returns>
    public static int GetVipState()
    {
        // HasKey separates "never set" (0) from "set to false" (1); SetVipState(true) stores 1,
        // which reads back as 2.
        if (!ModulePrefs.HasKey("VIPSTATE"))
        {
            return 0;
        }

        if (ModulePrefs.GetInt("VIPSTATE", 0) == 0)
        {
            return 1;
        }

        return 2;
    }

    /// <summary>
    /// Persists the flag as 1 or 0 and fires two events, each carrying the bool.
    /// </summary>
    public static void SetVipState(bool state)
    {
        ModulePrefs.SetInt("VIPSTATE", state ? 1 : 0);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshVipState, state);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RoleDeployUnlock, state);
    }

    public static DateTime GetExpiryVipTime()
    {
        // A missing key defaults to the current time as text. ToLocalTime treats the parsed
        // unspecified-kind value as UTC and shifts it by the local offset. If parsing fails, the
        // current time is stored and returned.
        try
        {
            var a = ModulePrefs.GetString("VIPExpiryVipTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            var dateTime = Convert.ToDateTime(a).ToLocalTime();
            return dateTime;
        }
        catch (Exception)
        {
            SetExpiryVipTime(DateTime.Now);
            return DateTime.Now;
        }
    }

    public static void SetExpiryVipTime(DateTime time)
    {
        // Stored as "yyyy-MM-dd HH:mm:ss" with no kind or offset, the format GetExpiryVipTime
        // parses back.
        ModulePrefs.SetString("VIPExpiryVipTime", time.ToString("yyyy-MM-dd HH:mm:ss"));
    }

    #endregion
}
