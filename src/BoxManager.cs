/*
 * Keeps one persistent instance that counts down, once per second, the seconds left on the box now
 * unlocking. It holds that count both in its own field and on the box record, and asks the box
 * data module to unlock the box when the count reaches zero. On pause or quit it writes the clock
 * ticks and remaining seconds to PlayerPrefs; on resume it subtracts the real time that passed.
 * Init must be called once to register the start-timer listener and begin the repeating tick. The
 * same tick and pause hooks also drive the shop and homepage gift modules.
 */
using System;
using UnityEngine;

public class BoxManager : MonoBehaviour {

    public static BoxManager Instance;

    /// <summary>
    /// Static, so it survives scene loads: the first instance to wake keeps it, and every later
    /// instance destroys its own game object.
    /// </summary>
    private static bool isExist;

    public GameDataModule GameDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); }
    }

    public HomepageGiftDataModule HomePageDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift); }
    }

    /// <summary>
    /// Mirrors curBoxDataInfo.leftTime; the tick and CutTime decrement both together so they stay
    /// equal.
    /// </summary>
    int leftTime;
    BoxDataInfo curBoxDataInfo;

    /// <summary>
    /// Guards Init, so a second call adds no second listener and no second repeating tick.
    /// </summary>
    private bool isInit;

    private string key_pause = "key_pause_t";
    private string key_left = "key_left_t";

    private void Awake()
    {
        if (isExist)
        {
            Destroy(gameObject);
            return;
        }
        isExist = true;
        DontDestroyOnLoad(gameObject);

        Instance = this;
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_startTimer, OnStartTimer);

        curBoxDataInfo = GetBoxDataInfo_Unlocking();
        leftTime = GetLeftTime();
        // A box saved with no time left is unlocked straight away instead of waiting for a tick.
        if (curBoxDataInfo != null && leftTime <= 0)
        {
            SaveCurBoxData();
        }

        // The first tick comes after 0.1 seconds, then one per second; the string must match the
        // method name exactly for Invoke to find it.
        InvokeRepeating("OnUpdateOfFrame", 0.1f, 1f);
        // Applies any time that passed since the last saved pause to the box just loaded.
        OnResume();
    }



    /// <summary>
    /// Update帧刷新
    /// </summary>
    void OnUpdateOfFrame()
    {
        // Example: with leftTime 3, three ticks give 2, 1 and 0, and the third tick unlocks the
        // box. The shop and homepage updates below run on every tick, even with no box unlocking.
        if (IsTimer())
        {
            leftTime--;
            curBoxDataInfo.leftTime--;
            if (leftTime <= 0)
            {
                // Clamps both copies to zero, so a count already at or below zero is never stored
                // as negative.
                leftTime = curBoxDataInfo.leftTime = 0;

                //倒计时结束，保存数据
                SaveCurBoxData();
            }
            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
        }
        ShopDataModule.UpdateOneSec();
        HomePageDM.UpdateOneSec();
    }

    private void OnDisable()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.box_startTimer, OnStartTimer);
    }

    void OnStartTimer(object data)
    {
        // Reloads the unlocking box after another part starts one; if none is found, leftTime
        // keeps its old value.
        curBoxDataInfo = GetBoxDataInfo_Unlocking();
        if (curBoxDataInfo != null)
        {
            leftTime = curBoxDataInfo.leftTime;
        }
    }

    void OnApplicationPause(bool isPause_)
    {
        if (isPause_)
            OnPause();
        else
            OnResume();
    }

    void OnPause()
    {
        SavePauseData();
        if (IsTimer() && leftTime > 0)
        {
        }
        ShopDataModule.OnPause();
        if (HomePageDM != null)
        {
            HomePageDM.OnPause();
        }
    }

    void OnApplicationQuit()
    {
        SavePauseData();
    }

    void OnResume()
    {
        // Deducts first, so listeners to the resume event see the updated time.
        DeductPausedTime();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnResume, true);
        ShopDataModule.OnResume();
        if (HomePageDM != null)
        {
            HomePageDM.OnResume();
        }
       
    }

    /// <summary>
    /// 保存暂停数据
    /// </summary>
    void SavePauseData()
    {
        //时间
        PlayerPrefs.SetString(key_pause, GetTimeNowTicks().ToString());
        //剩余时间
        PlayerPrefs.SetInt(key_left, leftTime);

        // Saves the box column data together with the pause stamp, so both describe the same
        // moment.
        GameDM.BoxDM.SaveBoxColumnData();
        if (HomePageDM != null)
        {
            HomePageDM.OnPause();
        }
    }

    void DeletePauseData()
    {
        // Clearing both keys stops a later resume from subtracting the same pause a second time.
        PlayerPrefs.DeleteKey(key_pause);
        PlayerPrefs.DeleteKey(key_left);
    }

    /// <summary>
    /// 计算暂停期间经过的时间
    /// </summary>
    void DeductPausedTime()
    {
        if (!IsTimer())
        {
            return;
        }

        string pauseTicks = PlayerPrefs.GetString(key_pause, string.Empty);
        if (string.IsNullOrEmpty(pauseTicks))
        {
            return;
        }

        try
        {
            long last = long.Parse(pauseTicks);
            long now = GetTimeNowTicks();

            TimeSpan lastSpan = new TimeSpan(last);
            TimeSpan nowSpan = new TimeSpan(now);

            // Ticks are 100-nanosecond units. Example: a pause at tick T and a resume at T plus 90
            // seconds of ticks gives elapsedSeconds 90, so leftTime 100 becomes 10.
            int elapsedSeconds = (int)(nowSpan.TotalSeconds - lastSpan.TotalSeconds);
            leftTime -= elapsedSeconds;
            // Clamps only the lower end, so a count that would go negative is stored as 0.
            leftTime = (int)Mathf.Clamp(leftTime, 0, float.PositiveInfinity);

            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);

            if (curBoxDataInfo != null)
            {
                curBoxDataInfo.leftTime = leftTime;
            }

            if (leftTime == 0)
            {
                SaveCurBoxData();
            }

        }
        catch (Exception e)
        {
            // A stored value that cannot be parsed is only logged, and the count keeps its value.
            Debug.Log(e.Message);
        }

        // If the box no longer passes IsTimer after the deduction, the saved keys are deleted.
        if (!IsTimer())
        {
            DeletePauseData();
        }

    }

    int GetLeftTime()
    {
        if (curBoxDataInfo == null)
        {
            return 0;
        }

        return curBoxDataInfo.leftTime;
    }

    BoxDataInfo GetBoxDataInfo_Unlocking()
    {
        return GameDM.BoxDM.GetUnlockingBoxDataInfo();
    }

    bool IsTimer()
    {
        // A count of exactly zero still passes, as long as the box is in the Unlocking state.
        return (curBoxDataInfo != null && curBoxDataInfo.unlockState == BoxDataInfo.BoxStateType.Unlocking && curBoxDataInfo.leftTime >= 0);
    }

    long GetTimeNowTicks()
    {
        // Uses local clock time, so the pause math depends on the device clock.
        return DateTime.Now.Ticks;
    }

    void SaveCurBoxData()
    {
        if (curBoxDataInfo == null)
        {
            return;
        }

        GameDM.BoxDM.UnlockedBoxColumn(curBoxDataInfo);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
    }

    /// <summary>
    /// Returns true only when this cut finishes the countdown. With no timer running it changes
    /// nothing and returns false. Example: 30 seconds left and v = 50 gives -20, which is clamped
    /// to 0 and unlocks the box.
    /// </summary>
    public bool CutTime(int v)
    {
        bool isUnlocked = false;
        if (IsTimer())
        {
            leftTime -= v;
            curBoxDataInfo.leftTime -= v;
            if (curBoxDataInfo.leftTime <= 0)
            {
                leftTime = curBoxDataInfo.leftTime = 0;

                //倒计时结束，保存数据
                SaveCurBoxData();
                isUnlocked = true;
            }

            EventDispatcher.Instance.InvokeTrigger(EventNameList.box_refreshTime, leftTime);
        }
        return isUnlocked;
    }
}
