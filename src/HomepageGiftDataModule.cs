using System;
using System.Collections.Generic;

/// <summary>
/// 首页限时礼包数据层: the remote-config gift (HomepageGiftInfo) shows for limitTime seconds once
/// enough games are played, then waits nextShowTime seconds; also keeps the bought shop ids.
/// </summary>
public class HomepageGiftDataModule : IZDataInterface, ZEventExecute
{
    private const string Prefs_HomepageGift_End = "Prefs_HomepageGift_End";
    private const string Prefs_HomepageGift_Next = "Prefs_HomepageGift_Next";
    private const string Prefs_PurchasedIDs = "Prefs_PurchasedIDs";

    private HomepageGiftInfo m_info;
    private bool m_isPause;
    private int m_lastLeft;

    public HomepageGiftDataModule()
    {
    }

    public void InitHomepageInfo(HomepageGiftInfo mInfo)
    {
        m_info = mInfo;
    }

    private DateTime GetPrefsTime(string mKey)
    {
        return new DateTime(long.Parse(ModulePrefs.GetString(mKey, "0")));
    }

    private int GetLeftSeconds()
    {
        return Math.Max(0, (int)(GetPrefsTime(Prefs_HomepageGift_End) - LocalTime.now).TotalSeconds);
    }

    /// <summary>
    /// 检查游戏次数: start the gift when it is on, enough games are played
    /// (the first Homepage_Gift_Con value) and the wait is over
    /// </summary>
    public void CheckHomepageGameTimes()
    {
        if (m_info == null || !m_info.isOpen || GetLeftSeconds() > 0)
        {
            return;
        }
        int needTimes = m_info.IDs.Count > 0 ? m_info.IDs[0] : 0;
        if (GameDataModule.GetGameTimes() >= needTimes && LocalTime.now >= GetPrefsTime(Prefs_HomepageGift_Next))
        {
            DateTime end = LocalTime.now.AddSeconds(m_info.limitTime);
            ModulePrefs.SetString(Prefs_HomepageGift_End, end.Ticks.ToString());
            ModulePrefs.SetString(Prefs_HomepageGift_Next, end.AddSeconds(m_info.nextShowTime).Ticks.ToString());
        }
    }

    public bool IsCanShowBtn()
    {
        return m_info != null && m_info.isOpen && GetLeftSeconds() > 0;
    }

    public bool IsCanShowToolsGift()
    {
        return m_info != null && m_info.isOpen;
    }

    /// <summary>
    /// 每秒: the countdown while the gift shows, and once more when it ends
    /// </summary>
    public void UpdateOneSec()
    {
        if (m_isPause)
        {
            return;
        }
        int left = GetLeftSeconds();
        if (left > 0 || m_lastLeft > 0)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_HomepageGiftLimitTImer, left);
        }
        m_lastLeft = left;
    }

    public void OnPause()
    {
        m_isPause = true;
    }

    public void OnResume()
    {
        m_isPause = false;
    }

    /// <summary>
    /// 已购买的商品ID (Shop_Config ids)
    /// </summary>
    public static List<int> GetPurchasedIDs()
    {
        List<int> list = new List<int>();
        string ids = ModulePrefs.GetString(Prefs_PurchasedIDs, string.Empty);
        if (ids.Length == 0)
        {
            return list;
        }
        string[] arr = ids.Split('_');
        for (int i = 0; i < arr.Length; i++)
        {
            list.Add(int.Parse(arr[i]));
        }
        return list;
    }

    public static void AddPurchasedID(int mID)
    {
        List<int> list = GetPurchasedIDs();
        if (!list.Contains(mID))
        {
            list.Add(mID);
            ModulePrefs.SetString(Prefs_PurchasedIDs, string.Join("_", list));
        }
    }

    public string GetName()
    {
        return DataNames.HomepageGift;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
}
