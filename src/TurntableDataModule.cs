/*
 * Tracks the spin wheel: slot rows from Turntable_table, a weighted pick among them, and a per-day
 * spin counter kept in prefs. DoController resets the counter when the stored date differs from
 * today. It then publishes how many seconds the main-screen entry has left: the time to midnight
 * while spins remain, and 0 once MaxTurnTimes are used.
 */
using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// 转盘数据层: the 8 wheel slots (Turntable_table), weighted spins, and the daily spin count
/// (MaxTurnTimes a day; the main-screen entry counts down to the next day).
/// </summary>
public class TurntableDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// The daily cap; GetLeftTotalTimes goes negative if TurnTimes is ever set past it.
    /// </summary>
    private const int MaxTurnTimes = 20;

    public int left_turn_main_btn;      // 主界面转盘入口剩余秒数

    public TurntableDataModule()
    {
    }

    public IList<Turntable_table> ListTable
    {
        get
        {
            return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetTurntable_tableModelInstance().GetAllElements();
        }
    }

    /// <summary>
    /// 今日转动次数
    /// </summary>
    public int TurnTimes
    {
        get { return ModulePrefs.GetInt(CommonDefine.Prefs_TurnTimes, 0); }
        set { ModulePrefs.SetInt(CommonDefine.Prefs_TurnTimes, value); }
    }

    /// <summary>
    /// 累计转动次数
    /// </summary>
    public int TurnTableTimes
    {
        get { return ModulePrefs.GetInt(CommonDefine.Prefs_TurntableTimes, 0); }
        set { ModulePrefs.SetInt(CommonDefine.Prefs_TurntableTimes, value); }
    }

    public Turntable_table GetReward(int mID)
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetTurntable_tableModelInstance().GetElementById(mID);
    }

    /// <summary>
    /// 按权重随机一个格子, returns the slot ID (1..8), or -1 when no slot has weight
    /// </summary>
    public int DoRandom()
    {
        IList<Turntable_table> list = ListTable;
        int total = 0;
        for (int i = 0; i < list.Count; i++)
        {
            total += list[i].weight;
        }
        if (total <= 0)
        {
            return -1;
        }
        // r runs 0..total-1; weights 1, 2 and 5 with r = 2 give 1, then -1, so the second slot
        // wins.
        int r = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < list.Count; i++)
        {
            r -= list[i].weight;
            if (r < 0)
            {
                return list[i].ID;
            }
        }
        return -1;
    }

    public int GetTotalTimes()
    {
        return MaxTurnTimes;
    }

    public int GetLeftTotalTimes()
    {
        return MaxTurnTimes - TurnTimes;
    }

    public bool IsCanShowTurntable()
    {
        // Both must hold: spins left today and a running entry countdown.
        return TurnTimes < MaxTurnTimes && left_turn_main_btn > 0;
    }

    public bool IsNewDay()
    {
        // An empty stored date always counts as new, so the first call starts a day.
        return ModulePrefs.GetString(CommonDefine.Prefs_TurntabelDataTime, string.Empty) != LocalTime.now.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// 新的一天: the day's spins start again
    /// </summary>
    public void SetNewData()
    {
        ModulePrefs.SetString(CommonDefine.Prefs_TurntabelDataTime, LocalTime.now.ToString("yyyy-MM-dd"));
        TurnTimes = 0;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTurntableDataTime, null);
    }

    public void ClearMainEnterLeftShowTurntable()
    {
        // Stays 0 only until the next InitTurnMissLeftTime, which DoController calls, recomputes
        // it.
        left_turn_main_btn = 0;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Turntable_Miss_Left_Time, left_turn_main_btn);
    }

    public void InitTurnMissLeftTime()
    {
        if (IsNewDay())
        {
            SetNewData();
        }
        // Seconds until the next local midnight, e.g. 5400 at 22:30; 0 once the day's spins are
        // used.
        left_turn_main_btn = TurnTimes >= MaxTurnTimes ? 0 : (int)(LocalTime.now.Date.AddDays(1) - LocalTime.now).TotalSeconds;
    }

    /// <summary>
    /// 每秒调用
    /// </summary>
    public void DoController()
    {
        // Checked first so a day rollover clears the count before the countdown is worked out.
        InitTurnMissLeftTime();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Turntable_Miss_Left_Time, left_turn_main_btn);
    }

    public string GetName()
    {
        return DataNames.TurntableDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
}
