using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// In-process tests of the game's framework classes. They touch the game's statics (ZEntity
/// singletons, EventDispatcher/EventRegistrar, the engine stand-in's objects), so every class that
/// does so joins this collection and xunit runs them one at a time.
/// </summary>
[CollectionDefinition(GameStatics.Name, DisableParallelization = true)]
public class GameStatics
{
    public const string Name = "GameStatics";
}

[Collection(GameStatics.Name)]
public class FrameworkTests
{
    // a view that logs what the manager calls on it
    class FakeView : IZViewInterface
    {
        public string m_name;
        public ZViewSystemManager m_manager;
        public List<string> m_log;
        public GameObject m_root;
        public Action m_onOpen;
        public Action m_onClose;

        public string GetName() { return m_name; }
        public GameObject ViewInit() { m_log.Add("init " + m_name); m_root = new GameObject(m_name); return m_root; }
        public void ViewOpen() { m_log.Add("open " + m_name + " " + m_manager.IsOpened(m_name)); if (m_onOpen != null) m_onOpen(); }
        public void ViewClose() { m_log.Add("close " + m_name); if (m_onClose != null) m_onClose(); }
        public void ViewDestory() { }
        public void RegisterEvents(ZEventManager eventSystem) { m_log.Add("events " + m_name); }
    }

    // a ZEventManager handler
    class Handler : ZEventExecute
    {
        public Action<ZEventData> m_on;
        public void OperateEvent(ZEventData eventObject) { m_on(eventObject); }
    }

    class EventObject : IEventObject
    {
        public List<object> m_got = new List<object>();
        public void OnTriggerEvent(object mValue) { m_got.Add(mValue); }
    }

    static FakeView View(string name, ZViewSystemManager manager, List<string> log)
    {
        return new FakeView { m_name = name, m_manager = manager, m_log = log };
    }

    [Fact]
    public void ViewsInitOnceAreOpenInsideViewOpenAndOpenOthersFromThere()
    {
        ZViewSystemManager manager = new ZViewSystemManager();
        List<string> log = new List<string>();
        FakeView main = View("Main", manager, log);
        FakeView level = View("Level", manager, log);
        FakeView warning = View("Warning", manager, log);
        // GameStart opens the level map from its ViewOpen, which reaches back for GameStart
        main.m_onOpen = () => manager.OpenView("Level");
        level.m_onOpen = () => log.Add("level finds main " + (manager.GetViewModule<FakeView>("Main") == main));

        manager.RegisterViewModule(main, ZViewSystemLayout.VL_NORMAL);
        manager.RegisterViewModule(level, ZViewSystemLayout.VL_NORMAL);
        manager.RegisterViewModule(warning, ZViewSystemLayout.VL_FORWARD);
        // events are registered at once; the VL_FORWARD view is usable without an OpenView
        Assert.Equal(new[] { "events Main", "events Level", "events Warning", "init Warning", "open Warning True" }, log);

        log.Clear();
        manager.OpenView("Main");
        manager.OpenView("Main");
        Assert.Equal(new[] { "init Main", "open Main True", "init Level", "open Level True", "level finds main True" }, log);
        Assert.True(manager.IsOpened("Level"));

        manager.CloseView("Main");
        log.Clear();
        manager.OpenView("Main");
        // initialised once; the level map stayed open, so opening it again does nothing
        Assert.Equal(new[] { "open Main True" }, log);

        manager.OpenView("NotRegistered");
        Assert.Null(manager.GetViewModule<FakeView>("NotRegistered"));
    }

    [Fact]
    public void CloseViewClosesOnlyOpenViewsAndKeepsTheirRoots()
    {
        ZViewSystemManager manager = new ZViewSystemManager();
        List<string> log = new List<string>();
        FakeView main = View("Main", manager, log);
        FakeView level = View("Level", manager, log);
        main.m_onOpen = () => manager.OpenView("Level");
        // GameStart's ViewClose closes the level map
        main.m_onClose = () => manager.CloseView("Level");
        manager.RegisterViewModule(main, ZViewSystemLayout.VL_NORMAL);
        manager.RegisterViewModule(level, ZViewSystemLayout.VL_NORMAL);
        log.Clear();

        // never opened: ViewClose would touch fields ViewInit sets
        manager.CloseView("Level");
        manager.CloseView("NotRegistered");
        Assert.Empty(log);

        manager.OpenView("Main");
        log.Clear();
        manager.CloseView("Main");
        manager.CloseView("Main");
        Assert.Equal(new[] { "close Main", "close Level" }, log);
        Assert.False(manager.IsOpened("Main"));
        Assert.False(manager.IsOpened("Level"));
        // closed means deactivated, not destroyed (TipsUI's IsSliderEffect reads Self)
        Assert.True(main.m_root != null);
        Assert.False(main.m_root.activeSelf);
    }

    [Fact]
    public void ZEventManagerDeliversToEveryListenerInOrderOverASnapshot()
    {
        ZEventManager events = new ZEventManager();
        List<string> log = new List<string>();
        Handler late = new Handler { m_on = e => log.Add("late") };
        bool first = true;
        // like starTweenFinished: a handler that sends another event and registers more
        Handler a = new Handler
        {
            m_on = e =>
            {
                log.Add("a " + e.m_eventObject);
                if (first)
                {
                    first = false;
                    events.EventRegister(21, late);
                    events.EventDistribute(new ZEventData(24, "zh"));
                }
            }
        };
        events.EventRegister(21, a);
        events.EventRegister(21, new Handler { m_on = e => log.Add("b " + e.m_eventObject) });
        events.EventRegister(24, new Handler { m_on = e => log.Add("language " + e.m_eventObject) });

        events.EventDistribute(new ZEventData(21, 100));
        Assert.Equal(new[] { "a 100", "language zh", "b 100" }, log);

        log.Clear();
        events.EventDistribute(new ZEventData(21, 200));
        events.EventDistribute(new ZEventData(999, null));
        Assert.Equal(new[] { "a 200", "b 200", "late" }, log);
    }

    [Fact]
    public void EventDispatcherSkipsNullListenersUsesASnapshotAndReachesRegisteredObjects()
    {
        EventDispatcher dispatcher = new EventDispatcher();
        List<string> log = new List<string>();
        Action<object> second = o => log.Add("second " + o);
        Action<object> first = o => { log.Add("first " + o); dispatcher.RemoveListenerTrigger(EventNameList.OnPlayerDeath, second); };
        // DespawnEffectPlayerDeath adds and removes a null listener
        dispatcher.AddListenerTrigger(EventNameList.OnPlayerDeath, null);
        dispatcher.AddListenerTrigger(EventNameList.OnPlayerDeath, first);
        dispatcher.AddListenerTrigger(EventNameList.OnPlayerDeath, second);

        dispatcher.InvokeTrigger(EventNameList.OnPlayerDeath, 1);
        dispatcher.InvokeTrigger(EventNameList.OnPlayerDeath, 2);
        dispatcher.RemoveListenerTrigger(EventNameList.OnPlayerDeath, null);
        Assert.Equal(new[] { "first 1", "second 1", "first 2" }, log);

        // GoldMuti registers On_Refresh_SpeedSlow and reads case 2175 with a bool
        EventObject gold = new EventObject();
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_Refresh_SpeedSlow, gold);
        try
        {
            dispatcher.InvokeTrigger(EventNameList.On_Refresh_SpeedSlow, true);
        }
        finally
        {
            EventRegistrar.Builder.RemoveObject(EventNameList.On_Refresh_SpeedSlow, gold);
        }
        dispatcher.InvokeTrigger(EventNameList.On_Refresh_SpeedSlow, false);
        ZEventData data = Assert.IsType<ZEventData>(Assert.Single(gold.m_got));
        Assert.Equal(2175, data.m_eventId);
        Assert.Equal(true, data.m_eventObject);
    }

    static IEnumerator CountFrames(int[] counter, int index)
    {
        while (true)
        {
            counter[index]++;
            yield return null;
        }
    }

    [Fact]
    public void CoroutinesOfOneTypeRunSideBySideAndStopTogether()
    {
        int[] counter = new int[3];
        // Box_Flying starts one coroutine per flying box
        ZCoroutineController.CoroutineInit(ZCoroutineType.Box_Flying, CountFrames(counter, 0));
        ZCoroutineController.CoroutineInit(ZCoroutineType.Box_Flying, CountFrames(counter, 1));
        ZCoroutineController.CoroutineInit(ZCoroutineType.LevelPath, CountFrames(counter, 2));
        EngineHost.Run(0.1f);
        Assert.All(counter, c => Assert.True(c >= 5, "ran " + c + " frames"));

        ZCoroutineController.RemoveCoroutine(ZCoroutineType.Box_Flying);
        int[] stopped = (int[])counter.Clone();
        EngineHost.Run(0.1f);
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.LevelPath);
        Assert.Equal(stopped[0], counter[0]);
        Assert.Equal(stopped[1], counter[1]);
        Assert.True(counter[2] > stopped[2]);
    }

    [Fact]
    public void LocalTimeRaisesOnRefreshTimeEachSecondWithADateTime()
    {
        List<object> got = new List<object>();
        Action<object> listener = o => got.Add(o);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, listener);
        try
        {
            LocalTime.Init();
            EngineHost.Run(3.5f);
        }
        finally
        {
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshTime, listener);
        }
        // GameDataModule unboxes it: (DateTime)mNow
        Assert.InRange(got.Count, 3, 4);
        Assert.All(got, o => Assert.IsType<DateTime>(o));
    }
}
