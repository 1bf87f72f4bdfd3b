/*
 * Runs the end-of-run result screen, which shows this run's score, the best score, and either
 * level stars or a new-best badge, with restart, home, next-level and share buttons. ViewOpen
 * closes the play view, raises the run counters and branches on whether the match type is Level.
 * It then plays sounds, calls the ad hook and moves any box earned this run into an empty box
 * column. The chosen column is kept in m_boxColumnIndex so that OnClick_Home can fly the box icon
 * there and reset the index to -1. OnClick_Home also checks the unlock tabs in order and starts at
 * most one main-button fly animation.
 */
using System.Collections.Generic;
using UnityEngine;

// 结算界面：本局分数、最高分、关卡星星；再来一局、回主界面、下一关、分享
public class ReportViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    /// <summary>
    /// OnClick_Share reads this label's text back, so the shared message carries the score shown
    /// here.
    /// </summary>
    public UILabel ScoreNumber;
    private UILabel lbl_Score;
    private UILabel lbl_BestNumber;
    private UILabel lbl_LevelName;
    private GameObject Group_NewBest;
    private GameObject Group_Level;
    private GameObject[] levelStars = new GameObject[3];
    private GameObject btn_Next;
    /// <summary>
    /// A value of -1 means no box was placed; PutRunBoxInColumn sets it and OnClick_Home clears it
    /// after starting the fly.
    /// </summary>
    private int m_boxColumnIndex = -1;          //本局宝箱放入的宝箱栏

    /// <summary>
    /// 主界面按钮按通关顺序解锁：通过第1关解锁角色，第2关商店，第3关主题
    /// </summary>
    private GameStartViewModule.ViewState[] unlockTabs = new GameStartViewModule.ViewState[]
    {
        GameStartViewModule.ViewState.RoleView,
        GameStartViewModule.ViewState.StoreView,
        GameStartViewModule.ViewState.ThemeView
    };

    public string GetName()
    {
        return ViewNames.REPORT_VIEW;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIScoreUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);

        ScoreNumber = m_gameobjectDic["ScoreNumber"].GetComponent<UILabel>();
        lbl_Score = m_gameobjectDic["lbl_Report_ScoreTitle"].GetComponent<UILabel>();
        lbl_BestNumber = m_gameobjectDic["lbl_BestNumber"].GetComponent<UILabel>();
        lbl_LevelName = m_gameobjectDic["lbl_LevelName"].GetComponent<UILabel>();
        Group_NewBest = m_gameobjectDic["Group_NewBest"];
        Group_Level = m_gameobjectDic["Group_Level"];
        // The lookup names run Star_1 to Star_3, matching the fixed length of three.
        for (int i = 0; i < levelStars.Length; i++)
        {
            levelStars[i] = m_gameobjectDic["Star_" + (i + 1)];
        }
        btn_Next = m_gameobjectDic["btn_Next"];

        ViewTools.subscribeButtonEvent(m_gameobjectDic["btn_Restart"], new EventDelegate(OnClick_Restart));
        ViewTools.subscribeButtonEvent(m_gameobjectDic["btn_Home"], new EventDelegate(OnClick_Home));
        ViewTools.subscribeButtonEvent(btn_Next, new EventDelegate(OnClick_Next));
        ViewTools.subscribeButtonEvent(m_gameobjectDic["btn_Share"], new EventDelegate(OnClick_Share));

        return m_gameObject;
    }

    public void ViewOpen()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.PLAY_VIEW);

        GameDataModule gameDM = ModuleManager.GetGameDataModule();
        LevelDataModule levelDM = ModuleManager.GetLevelDataModule();
        int score = (int)gameDM.AllCount;
        ScoreNumber.text = score.ToString();

        // 局数统计
        gameDM.BoardCount = gameDM.BoardCount + 1;
        // Both the stored BoardCount and tempBoardCount rise by one each time this view opens, so
        // each result screen counts as one run.
        gameDM.tempBoardCount++;
        GameDataModule.SetGameTimes();

        bool isLevel = ModuleManager.GetGameController.m_mathchType == MatchType.Level;
        Group_Level.SetActive(isLevel);
        // The Next button and the new-best badge are hidden on every opening so a previous run's
        // state does not carry over, and each branch turns on only what applies.
        btn_Next.SetActive(false);
        Group_NewBest.SetActive(false);
        if (isLevel)
        {
            LevelDataElement level = levelDM.GetCurrentLevelElement();
            lbl_LevelName.text = levelDM.CurrChapter_LevelID.Replace("_", "-");
            for (int i = 0; i < levelStars.Length; i++)
            {
                // Shows the first GetMaxStarIcon() stars: a value of 2 lights Star_1 and Star_2
                // and hides Star_3.
                levelStars[i].SetActive(i < level.GetMaxStarIcon());
            }
            // Next is offered only when the current level is unlocked and a next level exists.
            btn_Next.SetActive(levelDM.IsUnLockLevel(level.data.ID) && levelDM.IsHasNextLvl());
        }
        else
        {
            // 无尽模式保存最高分
            bool isNewBest = gameDM.SaveHistoryScore();
            gameDM.SetMaxScore(score);
            Group_NewBest.SetActive(isNewBest);
            if (isNewBest)
            {
                ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Newbestgaizhang_sound", 1f);
            }
        }
        // This is read after the endless-mode save above, so a new best already shows here.
        lbl_BestNumber.text = gameDM.HistoryScore().ToString();

        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_Report_sound", 1f);
        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);

        gameDM.ShowAd();

        // This runs last and sets the box column that OnClick_Home later uses for the fly
        // animation.
        PutRunBoxInColumn(gameDM.BoxDM);
    }

    /// <summary>
    /// 本局得到的宝箱放进空的宝箱栏（回主界面时飞过去）
    /// </summary>
    void PutRunBoxInColumn(BoxDataModule boxDM)
    {
        // Box data is re-initialised, and IsCanGetBox is set from whether the first level is
        // cleared before InitBox runs.
        boxDM.InitBoxData();
        boxDM.IsCanGetBox = ModuleManager.GetLevelDataModule().IsClearFirstLevel();
        boxDM.InitBox();
        // A curGetBoxType of 0 means no box this run: nothing is stored and the method returns
        // before the temp box state is cleared.
        if (boxDM.curGetBoxType == 0)
        {
            return;
        }
        int index = boxDM.GetEmptyBoxColumnIndex();
        // With no empty column (-1) the box is not stored, but the temp state is still cleared
        // below.
        if (index != -1)
        {
            m_boxColumnIndex = index;
            BoxDataInfo box = boxDM.GetBoxDataInfo(index);
            // The new box enters the column locked with leftTime 0, and then the column data is
            // saved.
            box.boxID = boxDM.curGetBoxType;
            box.unlockState = BoxDataInfo.BoxStateType.Lock;
            box.leftTime = 0;
            boxDM.SaveBoxColumnData();
        }
        boxDM.ClearCurTempBoxState();
    }

    public void ViewClose()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                OnLanguageChange((LanguageType)eventObject.m_eventObject);
                break;
        }
    }

    /// <summary>
    /// 再来一局
    /// </summary>
    void OnClick_Restart()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ScoreRestart);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        // Level mode restarts the current level through the level module; endless mode broadcasts
        // CC_START_GAME instead.
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            ModuleManager.GetLevelDataModule().RestartCurLvl();
        }
        else
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_START_GAME, null));
        }
    }

    /// <summary>
    /// 回主界面
    /// </summary>
    void OnClick_Home()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ScoreHome);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        ModuleManager.GetGameController.BuildSelectRole();
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);

        LevelDataModule levelDM = ModuleManager.GetLevelDataModule();
        GameStartViewModule gameStart = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW);
        // Tabs are walked in unlock order, and tab i is due when it is not yet unlocked but level
        // i+1 of chapter 1 is unlocked. For example, once level 2 is unlocked and RoleView is
        // already unlocked, i = 1 picks StoreView. The break limits each return home to one fly
        // animation.
        for (int i = 0; i < unlockTabs.Length; i++)
        {
            if (!GameDataModule.IsUnlockMainBtn(unlockTabs[i]) &&
                levelDM.IsUnLockLevel(levelDM.GetChapterDataElement(1).GetLevelAsIndex(i + 1).data.ID))
            {
                gameStart.GetFlyMainBtnObj(unlockTabs[i]);
                gameStart.StartFlyMainBtnObj(unlockTabs[i]);
                break;
            }
        }
        // The box flies from this view's transform, and the index is reset so the same box is not
        // flown again on the next return home.
        if (m_boxColumnIndex != -1)
        {
            gameStart.SetBoxIconOnResult(m_boxColumnIndex, m_gameObject.transform, null);
            gameStart.FlyBoxToComlumn();
            m_boxColumnIndex = -1;
        }
    }

    /// <summary>
    /// 下一关
    /// </summary>
    void OnClick_Next()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        ModuleManager.GetLevelDataModule().StartNextLvl();
    }

    /// <summary>
    /// 分享
    /// </summary>
    void OnClick_Share()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Share_End);
        // The share view opens first, and the phone share then runs with the localized texts
        // around the score.
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SHARE);
        // 手机分享，成功回调发 e_ShareSucc（每日分享奖励）
        PhoneShare.Share(LanguageManager.GetInfoByID(24) + " " + ScoreNumber.text + " " + LanguageManager.GetInfoByID(25), (bool succ) =>
        {
            if (succ)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ShareSucc, null);
            }
        });
    }

    public void OnLanguageChange(LanguageType languageType)
    {
        lbl_Score.text = LanguageManager.GetInfoByID(24);
    }
}
