using System;
using UnityEngine;

/// <summary>
/// The game's clock. A persistent clock object, made by Init or on first use, reads the device
/// clock once a second (unscaled time, so it runs while the game is paused), keeps now, raises
/// EventNameList.OnRefreshTime with the DateTime and lets GameLauncher save its quit time.
/// There is no network time here, so HaveLocal (a trusted time is known) is true only when
/// GameLauncher.isLocalTime allows the device clock.
/// </summary>
public static class LocalTime
{
    // the object that ticks the clock
    private class LocalTimeClock : MonoBehaviour
    {
        // starts full, so that the first frame ticks
        private float m_timer = 1f;

        void Update()
        {
            if (m_timer >= 1f)
            {
                m_timer -= 1f;
                Tick();
            }
            m_timer += Time.unscaledDeltaTime;
        }
    }

    private static LocalTimeClock m_clock;
    private static DateTime m_now;

    public static DateTime now
    {
        get
        {
            Init();
            return m_now;
        }
    }

    public static bool HaveLocal
    {
        get
        {
            Init();
            return GameLauncher.instance != null && GameLauncher.instance.isLocalTime;
        }
    }

    /// <summary>
    /// Starts the clock if it isn't running: now is set at once, the first event goes out on
    /// the next frame.
    /// </summary>
    public static void Init()
    {
        if (m_clock != null)
        {
            return;
        }
        GameObject go = new GameObject("LocalTime");
        UnityEngine.Object.DontDestroyOnLoad(go);
        m_clock = go.AddComponent<LocalTimeClock>();
        ReadClock();
    }

    private static void ReadClock()
    {
        m_now = DateTime.Now;
        if (GameLauncher.instance != null)
        {
            GameLauncher.instance.canGetTime = true;
        }
    }

    private static void Tick()
    {
        ReadClock();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshTime, m_now);
    }
}
