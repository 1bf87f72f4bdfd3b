/*
 * Runs the start screen. ViewInit finds every widget by name and wires buttons, toggles and
 * dispatcher events once; ViewOpen refreshes the per-visit state; ViewClose removes the per-visit
 * listeners and resets the animations. Starting a run closes the view and runs the delay
 * coroutine, which may pause time for a two-step ladder tutorial before LadderStartStep applies
 * props or the sprint skill. InitBoxCloumnState rebuilds the box slots from the data module's
 * array, and the detail, unlock, diamond and video actions all act on the slot in
 * curBoxColumeIndex. Tab toggles, the centered MainGrid child and viewState stay in step only
 * while child names match ViewState names.
 */
using LocalModels.Bean;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using KEngine;

/// <summary>
/// OperateEvent ignores every event until ViewInit has assigned m_gameobject, so events sent before
/// the view is built are dropped, not queued.
/// </summary>
public class GameStartViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    #region Property
    /// <summary>
    /// Holds the four parts of the next-day gift button. ViewInit fills it, and SwitchLockState and
    /// RefreshTimeLeft drive it.
    /// </summary>
    private class NextDayButton
    {
        public GameObject m_button;
        public GameObject m_roleIcon;
        public GameObject m_lockSprite;
        public GameObject m_text;
    }
    /// <summary>
    /// Member names double as strings. They key m_togDic, they are looked up in m_gameobjectDic,
    /// and MainGrid child names are turned back into members with Enum.Parse. Renaming a member, or
    /// a child without a matching member, makes those lookups throw.
    /// </summary>
    public enum ViewState
    {
        Null = -1,

        MainView = 0,
        StoreView = 1,
        RoleView = 2,
        ThemeView = 3,
        OptionsView = 4
    }
    /// <summary>
    /// Current sub-view. Tab clicks, OnCenterView and On_SelectMainSubView set it, and
    /// CenterOnHorizontal reads it to find which child is centered now.
    /// </summary>
    private ViewState viewState = ViewState.MainView;
    private GameObject m_gameobject;
    /// <summary>
    /// Name-to-object map built by ViewTools.collectAllGameObjects. Its indexer throws
    /// KeyNotFoundException for any name the UI prefab lacks, so every lookup in ViewInit depends
    /// on those names existing.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;
    /// <summary>
    /// LOCK shows a countdown on the next-day button, UNLOCK shows it claimable with a rotation
    /// tween, and NULL hides it.
    /// </summary>
    private enum LockState
    {
        LOCK,
        UNLOCK,
        NULL,
    }
    #endregion
    #region Initiaize
    /// <summary>
    /// Static, so it is shared by every instance and stays set after the first ViewInit.
    /// GetPanelDepath_m_MainScrollView reads it and fails if called before that.
    /// </summary>
    public static Transform m_MainScrollView;
    private GameObject m_logo;
    private UISprite MainUISprite;
    /// <summary>
    /// Gate checked by MainUISpriteClick. ViewOpen clears it, and it is set again one second later
    /// by OnisCanClickMainUISprite, or at once by CC_START_GAME or RespawnGame.
    /// </summary>
    private bool m_isCanOpen;
    /// <summary>
    /// These three maps are keyed by ViewState.ToString(), for example "StoreView", and each pairs
    /// with the btn_ object of the same tab.
    /// </summary>
    private Dictionary<string, UIToggle> m_togDic = new Dictionary<string, UIToggle>();
    private Dictionary<string, TweenScale> m_tweenSDic = new Dictionary<string, TweenScale>();
    private Dictionary<string, TweenPosition> m_TweenPDic = new Dictionary<string, TweenPosition>();
    /// <summary>
    /// Active children of MainGrid, taken once in ViewInit in sibling order. Swipe navigation
    /// treats list neighbours as screen neighbours, so children activated later are not in it.
    /// </summary>
    private List<Transform> m_enabledViewList = new List<Transform>();
    private NextDayButton m_nextDayButton;
    private UIButton UnlockButton;
    private UILabel CostNum;
    private GameObject HAND;
    private BoxCollider bgBoxCollider;
    /// <summary>
    /// Last gift row delivered by a CC_SHOW_* event. UnLockHandler sends its ID, so a click before
    /// any such event has no row to send.
    /// </summary>
    private LocalModels.Bean.Gift_Sheet1 gift;
    private UILabel starNum;
    private UILabel DiamondNum;
    private GameObject starObj;
    private GameObject unlockedBg;
    private GameObject lockedBg;
    private GameObject RATE;

    private GameObject Opition;

    private UILabel PomptLabel;

    /// <summary>
    /// Set only by the three CC_SHOW_* branches of OperateEvent. UnLockHandler acts on
    /// Role_CanUnlock and Role_Lock and does nothing for Role_Unlocked.
    /// </summary>
    private RoleLockType m_roleLockType;
    private UIButton VideoButton;
    private UILabel AddStarLabel;
    private UISprite Role_RadPoint;
    private UILabel lbl_Main_Ladder_Rank_Text;
    private UILabel m_unlockLebal;
    private UILabel m_HANDLabel;
    private UICenterOnChild centerOn_View;
    private UIScrollView scroll_main;

    #region 段位
    private UILabel pic_Main_Ladder_Icon;
    private UISprite pic_Main_Ladder_IconBG;
    private UISprite pic_Main_Ladder_Type;
    private UILabel lbl_Main_Ladder_Name;
    private UILabel lbl_Main_Ladder_Rank;
    private UILabel lbl_Main_Ladder_Time;

    private GameObject group_Main_Ladder_Normal;
    private GameObject group_Main_Ladder_NoWifi;
    private GameObject group_Main_Ladder_Result;

    private GameObject group_Main_Ladder_RedPoint;
    #endregion
    UIButton Btn_InfiniteStart;

    private UIButton btn_Fatigue;
    private UILabel lbl_FatigueTime;
    private UILabel lblFatiguePoint;

    private Transform FunBtns;

    #region 不能共用，先支持动画
    private Transform btn_Main;
    #endregion

    #region 存储的都是动画
    /// <summary>
    /// Per-tab animator plus an isSelected flag. On_ShowView uses the flag to know which tab must
    /// play "off" when another is shown.
    /// </summary>
    Dictionary<ViewState, MainBtnStateInfo> mainBtnStateDic = new Dictionary<ViewState, MainBtnStateInfo>();
    private GameObject Group_Btn;
    #endregion

    #region Top Menu
    private GameObject AnchorTopRight;
    private GameObject AnchorTopLeft;

    private GameObject group_Main_Ladder;
    private GameObject other_ladder;
    #endregion
    #endregion
    LocalModels.LocalModelManager localModelM
    {
        get
        {
            return ZEntity<LocalModels.LocalModelManager>.GetEntity();
        }
    }
    public TurntableDataModule TurnDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<TurntableDataModule>(DataNames.TurntableDataModule); }
    }
    public HomepageGiftDataModule HomePageDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift); }
    }
    bool isAddViewVideo;
    /// <summary>
    /// True from the moment VideoSpriteClick shows an ad until CheckViewVideo finds a new ad ready.
    /// OnViewVideo grants stars only while it is true.
    /// </summary>
    bool alreadyViewVideo = false;
    /// <summary>
    /// Carries the star total from StarPlayTween to starTweenFinished, which runs when the scale
    /// tween ends.
    /// </summary>
    int starCount;
    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    #region 解锁Action
    /// <summary>
    /// 解锁角色
    /// </summary>
    public void UnLockHandler()
    {
        // A role that can be unlocked broadcasts the refresh with the gift ID first, then
        // CC_SHOW_UNLOCKED with the gift row. OperateEvent handles that second event by switching
        // to Role_Unlocked and hiding the unlock button.
        if (m_roleLockType == RoleLockType.Role_CanUnlock)
        {
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_UNLOCK, gift.ID));
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_SHOW_UNLOCKED, gift));

        }
        // A locked role shows text 22 and restarts the alpha tween from the beginning, so repeated
        // clicks replay the fade each time.
        if (m_roleLockType == RoleLockType.Role_Lock)
        {
            PomptLabel.text = LanguageManager.GetInfoByID(22);
            PomptLabel.gameObject.SetActive(true);
            PomptLabel.GetComponent<TweenAlpha>().ResetToBeginning();
            PomptLabel.GetComponent<TweenAlpha>().PlayForward();
        }
    }
    #endregion
    /// <summary>
    /// The first statement is a one-second wait in scaled time, so ViewOpen's m_isCanOpen = false,
    /// which runs right after the coroutine starts, still takes effect first. Taps on the main
    /// sprite are ignored for about a second after each open.
    /// </summary>
    IEnumerator OnisCanClickMainUISprite()
    {
        yield return new WaitForSeconds(1f);
        m_isCanOpen = true;
    }
    /// <summary>
    /// Shared run start for every start path. It opens the play view, then either runs the ladder
    /// intro, with its tutorial, or goes straight to LadderStartStep. The coroutine is registered
    /// under GAMESTARTVIEWMODULE, the type ViewClose removes.
    /// </summary>
    public IEnumerator delay()
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.PLAY_VIEW);      //开始游戏界面

        #region 梯子监听
        var _time = GameDefine.Ladder_StartEffect_Time;
        // The ladder intro runs only for an infinite match with the ladder unlocked, when this is
        // not a respawn, when the start-up effect has not yet been shown and when the data module
        // allows it. Any failing check skips to LadderStartStep.
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite &&
           GameDataModule.IsUnlockGameLadder() &&
           !ModuleManager.GetGameDataModule().isRespawn &&
           !ModuleManager.GetLadderDataModule().LadderElement.IsShowStartUpEffect &&
           ModuleManager.GetGameDataModule().canOpenLadderUp)
        {
            var _isDoneTask = ModuleManager.GetLadderDataModule().GetLadderTask_isDone(1);
            // Tutorial step 1 is shown only if task 1 is not yet done. Its callback,
            // LadderStart_ClickStep_1, continues the chain.
            if (!_isDoneTask)
            {
                ViewTools.Ladder_TaskStep(LanguageManager.GetInfoByID(1175).Replace("\\n", "\n")
                                               , 1, 1, LadderStart_ClickStep_1);
                // Time is frozen one second after the step appears. Unity's WaitForSeconds below
                // runs on scaled time, so the intro wait stalls at timeScale 0 and resumes only
                // after the step callback sets timeScale back to 1.
                KAsync.Start().WaitForSeconds(1)
                    .Then(() =>
                    {
                        Time.timeScale = 0;
                    });
            }
            yield return new WaitForSeconds(_time);
            // The start-up effect is marked as shown before LadderStartStep, so later runs fail
            // the check above and skip the intro.
            ModuleManager.GetLadderDataModule().LadderElement.SetIsShowStartUpEffect();
            // Only a player who had finished task 1 before this run continues here. Otherwise the
            // tutorial callbacks call LadderStartStep themselves, so it is not run twice.
            if (_isDoneTask == true)
            {
                LadderStartStep();
            }
        }
        else
        {
            LadderStartStep();
        }
        #endregion
    }
    #region 梯子新手引导
    /// <summary>
    /// Callback of tutorial step 1. It marks the task done, unfreezes time and, if task 2 is still
    /// open, shows step 2 two seconds later; otherwise it starts the run.
    /// </summary>
    private void LadderStart_ClickStep_1(bool mValue)
    {
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(1, true);
        Time.timeScale = 1;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_LadderTutorial_Step, 1);
        var _isDoneTask = ModuleManager.GetLadderDataModule().GetLadderTask_isDone(2);
        if (!_isDoneTask)
        {
            // Step 2 does not set timeScale to 0 here. LadderStart_ClickStep_2 restores 1 anyway
            // and then calls LadderStartStep.
            KAsync.Start().WaitForSeconds(2)
                  .Then(() =>
                  {
                      ViewTools.Ladder_TaskStep(LanguageManager.GetInfoByID(1176).Replace("\\n", "\n")
                                                     , 2, 0, (mBool) =>
                                                     {
                                                         LadderStart_ClickStep_2(mBool);
                                                     });
                  });
        }
        else
        {
            LadderStartStep();
        } 
    }
    /// <summary>
    /// Final tutorial callback. Marking task 2 done before LadderStartStep keeps later runs from
    /// showing step 2 again.
    /// </summary>
    private void LadderStart_ClickStep_2(bool mValue)
    {
        Time.timeScale = 1;
        ModuleManager.GetLadderDataModule().SetLadderTask_isDone(2, true);
        LadderStartStep();
    }

    #endregion
    private void LadderStartStep()
    {
        // Switches the game type to STARUP before input listening and props are enabled below.
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_GAMETYPE, GameType.STARUP));

        #region CheckProps

        // The rest is deferred by a 0.001-second KAsync wait, so operation listening, props and
        // the sprint start only after that wait instead of inside this call.
        KAsync.Start().WaitForSeconds(0.001f)
            .Then(() =>
            {
                ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = true;

                // Non-infinite matches consume the selected props. Infinite matches skip props and
                // instead broadcast the EMISSION player type and start the sprint skill.
                if (ModuleManager.GetGameController.m_mathchType != MatchType.Infinite)
                    CheckProps();
                else
                {
                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.EMISSION));
                    PlayerController.instance.PlayerSkillSprint();
                }
            });

        #endregion
    }
    private void CheckProps()
    {
        // Walks every PropsDataModule.PropType value, so a newly added enum member is handled here
        // with no change.
        foreach (PropsDataModule.PropType _propType in Enum.GetValues(typeof(PropsDataModule.PropType)))
        {
            // A prop with zero or negative stock is unchecked before the use test, so a checked
            // but empty prop is never consumed.
            if (PropsDataModule.GetInstance.GetPropCount(_propType) <= 0)
                PropsDataModule.GetInstance.CheckProp(_propType, false);

            // Each prop still checked is used once and its buff is registered through the
            // e_BuffRegister event.
            if (PropsDataModule.GetInstance.IsCheckProp(_propType))
            {
                PropsDataModule.GetInstance.UseProp(_propType);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister,
                    PropsDataModule.GetInstance.SwitchBuff(_propType));
            }
        }
        // the run's prop counts were drawn before these were taken: the prop buttons draw them again on this event
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshStar, ModuleManager.GetGameDataModule().StarCount);
    }
    #region Box
    private BoxDataModule BoxDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule); }
    }

    /// <summary>
    /// Sizes boxColumnItems and the BoxItem1..BoxItem4 lookups. InitBoxCloumnState indexes these
    /// items by the data array's length, so that array must not hold more than this many slots.
    /// </summary>
    int boxCoulumnNums = 4;
    private GameObject Panel_Box;
    private BoxColumnItem[] boxColumnItems;
    BoxDataInfo[] boxDIs;
    private int curBoxColumeIndex;
    private BoxColumnDetail boxColumnDetail;
    bool isOpenBox;
    bool isViewBoxVideo = false;
    /// <summary>
    /// One render texture per slot index, created the first time that slot holds a box and reused
    /// on every later rebuild.
    /// </summary>
    Dictionary<int, Camera_RenderTex> box_renderTexDic = new Dictionary<int, Camera_RenderTex>();
    /// <summary>
    /// Anchors Box_Pos_1..Box_Pos_4. RefreshDetail moves the detail panel to the anchor of the
    /// selected slot.
    /// </summary>
    Transform[] box_Pos_Arr;

    /// <summary>
    /// 飞箱子到卡槽
    /// </summary>
    BoxColumnItem curFlyBoxColumn;
    /// <summary>
    /// Set by SetBoxIconOnResult and cleared by PlayBornBox. While set, the slot in curFlyBoxColumn
    /// plays the birth animation instead of idle when rebuilt.
    /// </summary>
    bool isFlyBox;
    /// <summary>
    /// True makes FlyBoxComlumnProcess animate the icon into its slot. False snaps it there at 400
    /// by 400.
    /// </summary>
    bool isOpenFly = true;
    /// <summary>
    /// Duration in seconds of both the icon's MoveTo and the Bron1 animation, so the two finish
    /// together.
    /// </summary>
    float flyBoxTime = 0.75f;
    /// <summary>
    /// Set on the first InitBoxCloumnState. OnLanguageChange rebuilds the slots only after that.
    /// </summary>
    bool isInitBoxComlun;
    #endregion

    public int GetPanelDepath_m_MainScrollView()
    {
        return m_MainScrollView.GetComponent<UIPanel>().depth;
    }
    public UIDragScrollView GetMainDragScollview()
    {
        return MainUISprite.GetComponent<UIDragScrollView>();
    }
    /// <summary>
    /// These getters return objects from the name map, so they need ViewInit first. GetRankingView
    /// returns the object named OptionsView.
    /// </summary>
    public GameObject GetChapterView()
    {
        return m_gameobjectDic["Panel_Chapter"];
    }
    public GameObject GetRoleView()
    {
        return m_gameobjectDic["RoleView"];
    }
    public GameObject GetThemeView()
    {
        return m_gameobjectDic["ThemeView"];
    }
    public GameObject GetShopView()
    {
        return m_gameobjectDic["StoreView"];
    }
    public GameObject GetRankingView()
    {
        return m_gameobjectDic["OptionsView"];
    }
    public string GetName()
    {
        return ViewNames.GAME_START_VIEW;
    }

    #region 主界面按钮
    private MainBtnItem _roleBF;
    private MainBtnItem _storeBF;
    private MainBtnItem _themeBF;
    private MainBtnItem _optionBF;
    /// <summary>
    /// Holds only the four lockable tabs; MainView has no entry. GetFlyMainBtnObj and
    /// StartFlyMainBtnObj throw KeyNotFoundException for MainView, and CenterOnHorizontal's lock
    /// check skips it.
    /// </summary>
    Dictionary<ViewState, MainBtnItem> btnFunDic = new Dictionary<ViewState, MainBtnItem>();
    #endregion

    #region Main_turntable
    private GameObject group_Main_Turntable;
    private UILabel group_Main_Turntable_Time_Countdown;
    private UILabel group_Main_Turntable_Remain;
    #endregion

    #region 特惠礼包
    private GameObject group_Main_Sale;
    private UILabel group_Main_Sale_Time_Countdown;
    #endregion

    #region Chapter
    private GameObject panel_chapter;
    private UIButton chapter_leftBtn;
    private UIButton chapter_rightBtn;
    private UILabel chapter_Desc;
    /// <summary>
    /// Four chapter dots. The matching "_1" children in the next array mark the current chapter.
    /// </summary>
    private GameObject[] chapter_sign_ps;
    private GameObject[] chapter_sign_ps_ch;
    private UIGrid Sign_Points;
    #endregion

    public GameStartViewModule()
    {

    }
    #region 初始化
    public void ViewDestory()
    {

    }
    /// <summary>
    /// Builds the view once. It caches widgets, wires click and toggle handlers, subscribes
    /// dispatcher events and fills the ladder, role-piece and fatigue displays with current data.
    /// Listeners added here have no matching removal in ViewClose; only the video ones are per
    /// visit.
    /// </summary>
    public GameObject ViewInit()
    {
        #region Init ui

        m_gameobject = GameLauncher.instance.mainUI;
        // Every later lookup goes through this map, so a renamed object in the UI prefab surfaces
        // as a KeyNotFoundException at that lookup.
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        bgBoxCollider = m_gameobjectDic["WindowBackground"].GetComponent<BoxCollider>();
        MainUISprite = m_gameobjectDic["MainView"].GetComponent<UISprite>();
        VideoButton = m_gameobjectDic["VideoButton"].GetComponent<UIButton>();
        AddStarLabel = m_gameobjectDic["AddStarLabel"].GetComponent<UILabel>();
        unlockedBg = m_gameobjectDic["unlockedBg"];
        lockedBg = m_gameobjectDic["lockedBg"];

        m_logo = m_gameobjectDic["TITLE"];
        HAND = m_gameobjectDic["HAND"];
        RATE = m_gameobjectDic["RATE"];
        Opition = m_gameobjectDic["Opition"];

        PomptLabel = m_gameobjectDic["PomptLabel"].GetComponent<UILabel>();
        starNum = m_gameobjectDic["starNum"].GetComponent<UILabel>();
        starObj = m_gameobjectDic["star"];
        DiamondNum = m_gameobjectDic["DiamondNum"].GetComponent<UILabel>();
        Role_RadPoint = m_gameobjectDic["Role_RadPoint"].GetComponent<UISprite>();

        #region 段位btn
        pic_Main_Ladder_Icon = m_gameobjectDic["pic_Main_Ladder_Icon"].GetComponent<UILabel>();
        pic_Main_Ladder_IconBG = m_gameobjectDic["pic_Main_Ladder_IconBG"].GetComponent<UISprite>();
        pic_Main_Ladder_Type = m_gameobjectDic["pic_Main_Ladder_Type"].GetComponent<UISprite>();
        lbl_Main_Ladder_Rank_Text = m_gameobjectDic["lbl_Main_Ladder_Rank_Text"].GetComponent<UILabel>();
        lbl_Main_Ladder_Name = m_gameobjectDic["lbl_Main_Ladder_Name"].GetComponent<UILabel>();
        lbl_Main_Ladder_Rank = m_gameobjectDic["lbl_Main_Ladder_Rank"].GetComponent<UILabel>();
        lbl_Main_Ladder_Time = m_gameobjectDic["lbl_Main_Ladder_Time"].GetComponent<UILabel>();

        group_Main_Ladder_Normal = m_gameobjectDic["group_Main_Ladder_Normal"];
        group_Main_Ladder_NoWifi = m_gameobjectDic["group_Main_Ladder_NoWifi"];
        group_Main_Ladder_Result = m_gameobjectDic["group_Main_Ladder_Result"];
        group_Main_Ladder_RedPoint = m_gameobjectDic["group_Main_Ladder_RedPoint"];
        #endregion

        #region FatigueBtn
        btn_Fatigue = m_gameobjectDic["btn_Fatigue"].GetComponent<UIButton>();
        btn_Fatigue.onClick.Add(new EventDelegate(OnClick_Fatigue));

        #endregion

        m_MainScrollView = m_gameobjectDic["MainScrollView"].transform;

        // Toggles are keyed by ViewState name, so SwitchSubView and OnCenterView can go from
        // viewState to its toggle through a string key.
        m_togDic[ViewState.MainView.ToString()] = m_gameobjectDic["btn_Main"].GetComponent<UIToggle>();
        m_togDic[ViewState.StoreView.ToString()] = m_gameobjectDic["btn_Store"].GetComponent<UIToggle>();
        m_togDic[ViewState.RoleView.ToString()] = m_gameobjectDic["btn_Role"].GetComponent<UIToggle>();
        m_togDic[ViewState.ThemeView.ToString()] = m_gameobjectDic["btn_Theme"].GetComponent<UIToggle>();
        m_togDic[ViewState.OptionsView.ToString()] = m_gameobjectDic["btn_Options"].GetComponent<UIToggle>();

        m_TweenPDic[ViewState.MainView.ToString()] = m_gameobjectDic["btn_Main"].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.StoreView.ToString()] = m_gameobjectDic["btn_Store"].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.RoleView.ToString()] = m_gameobjectDic["btn_Role"].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.ThemeView.ToString()] = m_gameobjectDic["btn_Theme"].GetComponent<TweenPosition>();
        m_TweenPDic[ViewState.OptionsView.ToString()] = m_gameobjectDic["btn_Options"].GetComponent<TweenPosition>();

        m_tweenSDic[ViewState.MainView.ToString()] = m_gameobjectDic["btn_Main"].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.StoreView.ToString()] = m_gameobjectDic["btn_Store"].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.RoleView.ToString()] = m_gameobjectDic["btn_Role"].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.ThemeView.ToString()] = m_gameobjectDic["btn_Theme"].GetComponent<TweenScale>();
        m_tweenSDic[ViewState.OptionsView.ToString()] = m_gameobjectDic["btn_Options"].GetComponent<TweenScale>();

        // onChange handlers run when a toggle turns on and when it turns off, which is why the
        // Store, Role, Theme and Options handlers check the value first.
        m_gameobjectDic["btn_Main"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Main));
        m_gameobjectDic["btn_Store"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Store));
        m_gameobjectDic["btn_Role"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Role));
        m_gameobjectDic["btn_Theme"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Theme));
        m_gameobjectDic["btn_Options"].GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnClick_Options));

        // onClick handlers only play the tab sound. The view switch happens in the onChange
        // handlers above.
        m_gameobjectDic["btn_Main"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Main_C));
        m_gameobjectDic["btn_Store"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Store_C));
        m_gameobjectDic["btn_Role"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Role_C));
        m_gameobjectDic["btn_Theme"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Theme_C));
        m_gameobjectDic["btn_Options"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Options_C));

        centerOn_View = m_gameobjectDic["MainGrid"].GetComponent<UICenterOnChild>();
        // Fired when the grid centers a child, including after a swipe. OnCenterView turns on the
        // matching toggle, which in turn drives the tab change.
        centerOn_View.onCenter += OnCenterView;
        for (int i = 0; i < centerOn_View.transform.childCount; i++)
        {
            Transform child = centerOn_View.transform.GetChild(i);
            // Only children active at this moment are recorded, in sibling order. This order
            // defines left and right for CenterOnHorizontal.
            if (child.gameObject.active)
            {
                m_enabledViewList.Add(child);
            }
        }

        scroll_main = m_gameobjectDic["MainScrollView"].GetComponent<UIScrollView>();

        // Tapping the main sprite or the hand both start a run through the same handler, which
        // applies all its gates.
        UIEventListener.Get(MainUISprite.gameObject).onClick = MainUISpriteClick;
        UIEventListener.Get(HAND.gameObject).onClick = MainUISpriteClick;

        UIEventListener.Get(RATE.gameObject).onClick = RATESpriteClick;
        UIEventListener.Get(Opition.gameObject).onClick = OpitionSpriteClick;

        ViewTools.subscribeButtonEvent(VideoButton.gameObject, (new EventDelegate(VideoSpriteClick)));

        m_nextDayButton = new NextDayButton();
        m_nextDayButton.m_button = m_gameobjectDic["NextDayButton"];
        m_nextDayButton.m_roleIcon = m_gameobjectDic["NextDayIcon"];
        m_nextDayButton.m_lockSprite = m_gameobjectDic["NextDaySprite"];
        m_nextDayButton.m_text = m_gameobjectDic["NextDayLabel"];

        CostNum = m_gameobjectDic["CostNum"].GetComponent<UILabel>();
        UnlockButton = m_gameobjectDic["UnlockButton"].GetComponent<UIButton>();
        ViewTools.subscribeButtonEvent(UnlockButton.gameObject, (new EventDelegate(UnLockHandler)));

        m_unlockLebal = m_gameobjectDic["UnlockLebal"].GetComponent<UILabel>();
        m_HANDLabel = m_gameobjectDic["HANDLabel"].GetComponent<UILabel>();

        PomptLabel.gameObject.SetActive(false);


        #region box init
        Panel_Box = m_gameobjectDic["Panel_Box"];
        // Items come from BoxItem1 to BoxItem4. All four slot buttons share OnClickBoxColumn,
        // which finds the slot by comparing button objects.
        boxColumnItems = new BoxColumnItem[boxCoulumnNums];
        for (int i = 0; i < boxCoulumnNums; i++)
        {
            boxColumnItems[i] = m_gameobjectDic["BoxItem" + (i + 1)].GetComponent<BoxColumnItem>();
            UIEventListener.Get(boxColumnItems[i].btn.gameObject).onClick = OnClickBoxColumn;
        }
        boxColumnDetail = m_gameobjectDic["BoxDetail"].GetComponent<BoxColumnDetail>();
        #endregion

        lbl_FatigueTime = m_gameobjectDic["lbl_FatigueTime"].GetComponent<UILabel>();
        lblFatiguePoint = m_gameobjectDic["FatigueNum"].GetComponent<UILabel>();

        UIEventListener.Get(boxColumnDetail.CloseBoxDetailButton.gameObject).onClick = OnClickSprite_BoxDetailBGBtn;
        UIEventListener.Get(boxColumnDetail.Sprite_BoxDetailBGBtn.gameObject).onClick = OnClickSprite_BoxDetailBGBtn;
        // The will-open button starts the timed unlock. The self and other buttons both go to the
        // diamond purchase, which picks full or prorated cost from the slot's state.
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_will.gameObject).onClick = OnClickUnlockBox;
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_self.gameObject).onClick = OnClickUnlockBoxRightNow;
        UIEventListener.Get(boxColumnDetail.videoBtn.gameObject).onClick = OnClickViewVideoHurryUpUnlockBox;
        UIEventListener.Get(boxColumnDetail.openRightNowBtn_other.gameObject).onClick = OnClickUnlockBoxRightNow;

        #region 梯子
        UIEventListener.Get(m_gameobjectDic["group_Main_Ladder"]).onClick = OnClickSprite_Ladder;
        //事件绑定
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Ladder_PerSecond, e_Ladder_PerSecond);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderRanking, e_RefreshLadderRanking);
        // Each ladder handler is called once right after subscribing, so the labels show current
        // data before the first event arrives.
        e_RefreshLadderRanking(ModuleManager.GetLadderDataModule().listPlayer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderID, e_RefreshLadderID);
        e_RefreshLadderID(ModuleManager.GetLadderDataModule().LadderElement);
        #endregion

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_refreshTime, OnBoxRefreshTime);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.box_endTimer, OnBoxEndTimer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, OnRefreshDiamond);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_SelectMainSubView, On_SelectMainSubView);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Horizontal, e_OP_Drag_Horizontal);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Start, e_OP_Drag_Start);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_End, e_OP_Drag_End);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Turntable_Get_One, OnTurntable_Get_One);

        // Four anchors, one per slot, matching boxCoulumnNums.
        box_Pos_Arr = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            box_Pos_Arr[i] = m_gameobjectDic["Box_Pos_" + (i + 1)].transform;
        }

        // One animator per tab group. On_ShowView switches them between "on" and "off", and
        // ViewClose puts them back to "New State".
        MainBtnStateInfo _btnStateInfo_Main = new MainBtnStateInfo() { animator = m_gameobjectDic["Group_btn_Main"].GetComponent<Animator>() };
        MainBtnStateInfo _btnStateInfo_role = new MainBtnStateInfo() { animator = m_gameobjectDic["Group_btn_Role"].GetComponent<Animator>() };
        MainBtnStateInfo _btnStateInfo_Store = new MainBtnStateInfo() { animator = m_gameobjectDic["Group_btn_Store"].GetComponent<Animator>() };
        MainBtnStateInfo _btnStateInfo_Options = new MainBtnStateInfo() { animator = m_gameobjectDic["Group_btn_Options"].GetComponent<Animator>() };
        MainBtnStateInfo _btnStateInfo_Theme = new MainBtnStateInfo() { animator = m_gameobjectDic["Group_btn_Theme"].GetComponent<Animator>() };

        mainBtnStateDic[ViewState.MainView] = _btnStateInfo_Main;
        mainBtnStateDic[ViewState.RoleView] = _btnStateInfo_role;
        mainBtnStateDic[ViewState.StoreView] = _btnStateInfo_Store;
        mainBtnStateDic[ViewState.OptionsView] = _btnStateInfo_Options;
        mainBtnStateDic[ViewState.ThemeView] = _btnStateInfo_Theme;

        btn_Main = m_gameobjectDic["btn_Main"].transform;

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnCenter_ViewState, On_ShowView);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, RefreshDiamon);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshRolePiece, e_RefreshRolePiece);
        // Called with null, since the handler only reads the role data module to decide the red
        // point.
        e_RefreshRolePiece(null);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Refresh_LadderShowRewardI, e_Refresh_LadderShowRewardI);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Refresh_LadderMainRedPoint, e_Refresh_LadderMainRedPoint);
        // Seeds the red point from the module, though this handler hides it whatever value it
        // gets.
        e_Refresh_LadderMainRedPoint(ModuleManager.GetLadderDataModule().IsMainRedPoint);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnCloseBoxWindow, OnCloseBoxWindow);

        #region 固定角度
        // MainBtnItem holds each lockable tab's lock state, red point and the fly object used by
        // the unlock animation.
        _roleBF = m_gameobjectDic["_role"].GetComponent<MainBtnItem>();
        _storeBF = m_gameobjectDic["_store"].GetComponent<MainBtnItem>();
        _themeBF = m_gameobjectDic["_theme"].GetComponent<MainBtnItem>();
        _optionBF = m_gameobjectDic["_option"].GetComponent<MainBtnItem>();

        btnFunDic[ViewState.RoleView] = _roleBF;
        btnFunDic[ViewState.StoreView] = _storeBF;
        btnFunDic[ViewState.ThemeView] = _themeBF;
        btnFunDic[ViewState.OptionsView] = _optionBF;
        Group_Btn = m_gameobjectDic["BtnGroup"];
        #endregion

        #region Top Menu
        AnchorTopRight = m_gameobjectDic["AnchorTopRight"];
        AnchorTopLeft = m_gameobjectDic["AnchorTopLeft"];
        group_Main_Ladder = m_gameobjectDic["group_Main_Ladder"];
        other_ladder = m_gameobjectDic["other_ladder"];

        FunBtns = m_gameobjectDic["FunBtns"].transform;

        #region Turntable Btn in main
        group_Main_Turntable = m_gameobjectDic["group_Main_Turntable"];
        group_Main_Turntable_Time_Countdown = m_gameobjectDic["group_Main_Turntable_Time_Countdown"].GetComponent<UILabel>();
        group_Main_Turntable_Remain = m_gameobjectDic["group_Main_Turntable_Remain"].GetComponent<UILabel>();

        UIEventListener.Get(group_Main_Turntable).onClick = OnClickTurntable;
        #endregion

        #region Sale Btn in main
        group_Main_Sale = m_gameobjectDic["group_Main_Sale"];
        group_Main_Sale_Time_Countdown = m_gameobjectDic["group_Main_Sale_Time_Countdown"].GetComponent<UILabel>();

        UIEventListener.Get(group_Main_Sale).onClick = OnClickgroup_Main_Sale;
        #endregion

        #region Event
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_HomepageGiftLimitTImer, On_HomepageGiftLimitTImer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);
        #endregion

        #region Chapter
        panel_chapter = m_gameobjectDic["Panel_Chapter"];

        chapter_leftBtn = m_gameobjectDic["Chapter_Button_Left"].GetComponent<UIButton>();
        chapter_rightBtn = m_gameobjectDic["Chapter_Button_Right"].GetComponent<UIButton>();

        #region InfiniteBtn

        Btn_InfiniteStart = m_gameobjectDic["Btn_InfiniteStart"].GetComponent<UIButton>();
        Btn_InfiniteStart.onClick.Add(new EventDelegate(OnClickInfiniteStart));

        #endregion

        UIEventListener.Get(chapter_leftBtn.gameObject).onClick = OnClickChapterLeftBtn;
        UIEventListener.Get(chapter_rightBtn.gameObject).onClick = OnClickChapterRightBtn;

        chapter_Desc = m_gameobjectDic["Chapter_Desc"].GetComponent<UILabel>();
        // Four chapter dots. On_ChangeChapter_ing shows as many as there are chapters and
        // highlights the current one.
        int _signCount = 4;
        chapter_sign_ps = new GameObject[_signCount];
        chapter_sign_ps_ch = new GameObject[_signCount];
        for (int i = 0; i < _signCount; i++)
        {
            chapter_sign_ps[i] = m_gameobjectDic["Chapter_Sign_P_" + (i + 1)];
            chapter_sign_ps_ch[i] = m_gameobjectDic["Chapter_Sign_P_" + (i + 1) + "_1"];
        }
        Sign_Points = m_gameobjectDic["Sign_Points"].GetComponent<UIGrid>();

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_EnterChapterLvl, OnEnterChapterLVL);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ChangeChapterComplete, On_ChangeChapter_ing);
        #endregion

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, RefreshFatigueCoolDown);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_fatiguePoint, OnRefresh_fatiguePoint);
        // Seeds the fatigue label with the current points. Later changes arrive through
        // Refresh_fatiguePoint.
        OnRefresh_fatiguePoint(ModuleManager.GetGameDataModule().FatiguePoint);
        #endregion
        #endregion
        return m_gameobject;
    }
    #endregion

    #region OnOpen
    /// <summary>
    /// Runs on every open. It resets per-visit flags and listeners, picks the next-day button
    /// state, schedules the box-slot rebuild, refreshes tabs, top menu and chapter panel, and may
    /// send the player straight into level 1 or to the ladder result.
    /// </summary>
    public void ViewOpen()
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.LvlUI);

        // MainUIState is 1 while this view is open; ViewClose sets it back to 0.
        GetGameDataModule().MainUIState = 1;

        isViewBoxVideo = false;
        // Both video listeners are added per visit and removed in ViewClose. They share one event
        // and are told apart by isViewBoxVideo and alreadyViewVideo.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);

        ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, this.OnisCanClickMainUISprite());
        m_isCanOpen = false;

        // Once the next-day gift has been pulled, the button is hidden. Before that it shows
        // either a live countdown (LOCK) or the claimable state (UNLOCK).
        if (!GetGameDataModule().PullNextDay)
        {
            GetGameDataModule().GetFirstLoginTime();
            if (GetGameDataModule().IsNextDay() == true)
            {
                SwitchLockState(LockState.UNLOCK);
            }
            else
            {
                SwitchLockState(LockState.LOCK);
            }
        }
        else
        {
            SwitchLockState(LockState.NULL);
        }

        starNum.text = GetGameDataModule().StarCount.ToString();

        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);

        int _id = GetGameDataModule().RoleReadyToUnlockID;

        // -1 means no role is waiting. The pending unlock runs only when the start view counts as
        // open and the game controller and its selection script exist; otherwise the ID stays for
        // a later open.
        if (_id != -1)
        {
            ZGameController _gameController = ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController;
            if (ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.GAME_START_VIEW) && _gameController != null && _gameController.selectScript != null)
            {
                _gameController.selectScript.SelectAndUnlcokRole(_id);
                GetGameDataModule().SetRoleReadyToUnlockID(-1);
            }
        }

        #region box init
        // Boxes can be earned only after the first level is cleared. InitMyMenu also uses this
        // flag to hide the box panel.
        BoxDM.IsCanGetBox = ModuleManager.GetLevelDataModule().IsClearFirstLevel();
        GetGameDataModule().BoxDM.InitBoxData();
        BoxManager.Instance.Init();

        // The slot rebuild waits three frames after the box data and manager are initialised.
        KAsync.Start().WaitForFrames(3).Then(() =>
        {
            InitBoxCloumnState();
        });
        #endregion

        KAsync.Start().WaitForFrames(1)
            .Then(delegate
            {
                // Forces all five tab sprites to 110 wide one frame after opening.
                m_gameobjectDic["btn_Main"].GetComponent<UISprite>().width = 110;
                m_gameobjectDic["btn_Store"].GetComponent<UISprite>().width = 110;
                m_gameobjectDic["btn_Role"].GetComponent<UISprite>().width = 110;
                m_gameobjectDic["btn_Theme"].GetComponent<UISprite>().width = 110;
                m_gameobjectDic["btn_Options"].GetComponent<UISprite>().width = 110;
            });

        #region Top Menu
        RefreshDiamon(null);
        SwitchLadderGroup();

        #region group_fun_btns
        RefreshBtnFuns();
        #endregion

        #region Turntable Btn in main
        TurnDM.InitTurnMissLeftTime();
        #endregion

        #region Init CanShow
        InitMyMenu();
        #endregion

        HomePageDM.CheckHomepageGameTimes();
        #endregion

        #region Init Chapter

        // Banners are held back while this view is open. The 5-frame check hides the banner again
        // if the flag is still false, and ViewClose sets the flag back to true.
        GameDataModule.isCanShowBanner = false;
        ADBannerManager.Instance.HideBanner();
        KAsync.Start().WaitForFrames(5).Then(() =>
        {
            if (!GameDataModule.isCanShowBanner) ADBannerManager.Instance.HideBanner();
        });
        // A player who has not cleared level 1 is sent into chapter 1 level 1 at once.
        // OnEnterChapterLVL handles "1|1" by closing this view and starting the run.
        if (!ModuleManager.GetLevelDataModule().IsClearFirstLevel())
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, "1|1");
        }
        else
        {
            // With local time available and the Theme tab unlocked, a pending ladder reward
            // (ShowRewardID not -1) swaps this view for LadderUI after 0.1 s, unless the sale or
            // ladder view is already open or this view has closed.
            if (LocalTime.HaveLocal && GameDataModule.IsUnlockMainBtn(ViewState.ThemeView))
            {
                KAsync.Start().WaitForSeconds(0.1f).Then(() =>
                {
                    if (ModuleManager.GetLadderDataModule().ShowRewardID != -1 &&
                    ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.GAME_START_VIEW) &&
                    !ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.SaleViewModule) &&
                    !ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.LadderUI))
                    {
                        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
                        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.LadderUI);
                    }
                });
            }
        }
        #endregion

    }
    public void CanNextChapter()
    {
        if (ModuleManager.GetGameController.m_mathchType != MatchType.Level)
            return;
        if (ModuleManager.GetLevelDataModule().IsUnLockLastLvl_CurChapter() && !ModuleManager.GetLevelDataModule().IsHasNextLvl())
        {
        }
    }
    /// <summary>
    /// Init Main Menu
    /// </summary>
    private void InitMyMenu()
    {
        // The tab group and both top anchors are always shown here. The box panel follows the
        // unlock flag, but is hidden again below until boxes can be earned.
        var _canShow = true;
        Group_Btn.SetActive(_canShow);
        Panel_Box.SetActive(GameDataModule.IsUnlockBoxColumn());
        AnchorTopRight.SetActive(_canShow);
        AnchorTopLeft.SetActive(_canShow);

        // The main ladder button starts hidden and is revealed by StartFlyMain_Ladder.
        group_Main_Ladder.SetActive(false);

        group_Main_Turntable.SetActive(ModuleManager.GetTurntableDataModule().IsCanShowTurntable());
        // Shows remaining against total spins, for example "2/5".
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", TurnDM.GetLeftTotalTimes(), TurnDM.GetTotalTimes());

        group_Main_Sale.SetActive(HomePageDM.IsCanShowBtn());

        #region 第一关结束后才出现
        if (!BoxDM.IsCanGetBox)
        {
            Panel_Box.gameObject.SetActive(false);
        }
        #endregion

        #region Chapter
        panel_chapter.SetActive(true);
        // Chapter names are language IDs stored in the chapter data and resolved through
        // LanguageManager.
        chapter_Desc.text = LanguageManager.GetInfoByID(GetGameDataModule().LevelDM.GetChapterDataElement(GetGameDataModule().LevelDM.curChapter).data.name);
        On_ChangeChapter_ing(null);
        #endregion

        // Hides the hand and disables the main sprite's collider, so tapping the screen does not
        // start a run until a chapter level is entered.
        SetHandState(false);
    }
    /// <summary>
    /// True shows the hand and makes the main sprite tappable; false hides it and turns taps off.
    /// </summary>
    private void SetHandState(bool stat)
    {
        if (stat)
            HAND.GetComponent<UISprite>().alpha = 1;
        else
            HAND.GetComponent<UISprite>().alpha = 0;
        MainUISprite.GetComponent<BoxCollider>().enabled = stat;
    }
    /// <summary>
    /// Init role/theme/option/store btn state
    /// </summary>
    private void RefreshBtnFuns()
    {
        // Each lockable tab shows its own locked or unlocked look from the data module.
        foreach (var _kvp in btnFunDic)
        {
            _kvp.Value.SetUnlockState(GameDataModule.IsUnlockMainBtn(_kvp.Key));
        }

        // The scroll bounds follow how many tabs are unlocked on each side. The right limit
        // depends on Role, then Store; for example, Role unlocked and Store locked gives Max_2.
        // The left limit depends on Theme, then Options.
        if (!GameDataModule.IsUnlockMainBtn(ViewState.RoleView))
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_1;
        else if (!GameDataModule.IsUnlockMainBtn(ViewState.StoreView))
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_2;
        else
            GameDefine.UI_mainScrollPositionX_Max = GameDefine.UI_mainScrollPositionX_Max_3;

        if (!GameDataModule.IsUnlockMainBtn(ViewState.ThemeView))
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_1;
        else if (!GameDataModule.IsUnlockMainBtn(ViewState.OptionsView))
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_2;
        else
            GameDefine.UI_mainScrollPositionX_Min = GameDefine.UI_mainScrollPositionX_Min_3;

        // Each refresh recenters on the main view and plays its "on" animation, so unlocking a tab
        // returns the player to the main view.
        On_SelectMainSubView(ViewState.MainView);

        mainBtnStateDic[ViewState.MainView].animator.Play("on");

        // FunBtns stays hidden until at least one main button is unlocked. OnFlyMainBtnEnd slides
        // it in for the first unlock.
        if (!GameDataModule.IsUnlockMainBtn_One())
        {
            FunBtns.gameObject.SetActive(false);
        }
        else
        {
            FunBtns.gameObject.SetActive(true);
        }
    }
    #region Chapter
    /// <summary>
    /// Handler for a completed chapter change. The arrows are enabled only when the neighbouring
    /// chapter has data.
    /// </summary>
    private void On_ChangeChapter_ing(object obj)
    {
        RefreshChapter_Desc();

        var _lastChapter = GetGameDataModule().LevelDM.curChapter - 1;
        var _nextChapter = GetGameDataModule().LevelDM.curChapter + 1;
        // GetChapterDataElement returns null past either end, which turns the left or right arrow
        // off. For chapter 1 the left lookup asks for chapter 0.
        var _lastElement = GetGameDataModule().LevelDM.GetChapterDataElement(_lastChapter);
        var _nextElement = GetGameDataModule().LevelDM.GetChapterDataElement(_nextChapter);
        var _canGo_lasr = _lastElement != null;
        var _canGo_next = _nextElement != null;
        chapter_leftBtn.isEnabled = _canGo_lasr;
        chapter_rightBtn.isEnabled = _canGo_next;

        var _chapterCount = GetGameDataModule().LevelDM.chapterDic.Count;
        // Dots beyond the chapter count are hidden, and the highlight marks curChapter, which is
        // 1-based. For example, 3 chapters with chapter 2 current shows dots 1 to 3 and highlights
        // the second.
        for (int i = 0; i < chapter_sign_ps.Length; i++)
        {
            chapter_sign_ps[i].SetActive(i < _chapterCount);
            chapter_sign_ps_ch[i].SetActive(GetGameDataModule().LevelDM.curChapter == i + 1);
        }
        // The grid is repositioned because hiding dots changes its layout.
        Sign_Points.Reposition();
    }
    private void RefreshChapter_Desc()
    {
        // Also called from OnLanguageChange, which can run before ViewInit, hence the null check.
        if (chapter_Desc != null)
            chapter_Desc.text = LanguageManager.GetInfoByID(GetGameDataModule().LevelDM.GetChapterDataElement(GetGameDataModule().LevelDM.curChapter).data.name);
    }
    /// <summary>
    /// Starts a chapter level. It turns the hand back on, hides the chapter panel, sends analytics,
    /// builds the level map, closes this view and runs the shared delay coroutine.
    /// </summary>
    void OnEnterChapterLVL(object obj)
    {
        SetHandState(true);
        panel_chapter.SetActive(false);

        // The level ID replaces "XXX" in the event name, so each level gets its own play-count
        // event.
        UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Play.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()));
        UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_jinru_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_jinru_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_CreateLevelMap, null);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);

        ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, this.delay());

        // Fatigue may be charged from here on. This is set after the delay coroutine has been
        // started.
        ModuleManager.GetGameController.GetOpController.canCostFatigue = true;
    }
    #endregion
    #region 梯子

    void OnRefreshTime(object mValue)
    {
        SwitchLadderGroup();
    }
    /// <summary>
    /// Hides the ladder red point whatever value arrives. SwitchLadderGroup turns it back on while
    /// a result is pending.
    /// </summary>
    void e_Refresh_LadderMainRedPoint(object mValue)
    {
        group_Main_Ladder_RedPoint.SetActive(false);
    }
    void e_Refresh_LadderShowRewardI(object mValue)
    {
        SwitchLadderGroup();
    }
    /// <summary>
    /// Turns all three ladder groups off, then shows exactly one. NoWifi shows without local time,
    /// Result (with the red point) while a reward is pending, and Normal otherwise.
    /// </summary>
    void SwitchLadderGroup()
    {
        group_Main_Ladder_Normal.SetActive(false);
        group_Main_Ladder_NoWifi.SetActive(false);
        group_Main_Ladder_Result.SetActive(false);
        //是否可以刷新梯子数据
        if (!LocalTime.HaveLocal)
        {
            group_Main_Ladder_NoWifi.SetActive(true);
        }
        else
        {
            //梯子是否结算
            if (ModuleManager.GetLadderDataModule().ShowRewardID != -1)
            {
                group_Main_Ladder_Result.SetActive(true);
                group_Main_Ladder_RedPoint.SetActive(true);
            }
            else
            {
                group_Main_Ladder_Normal.SetActive(true);
            }
        }
    }
    #endregion

    /// <summary>
    /// The role tab's red point shows while any role can be unlocked.
    /// </summary>
    void e_RefreshRolePiece(object mValue)
    {
        Role_RadPoint.gameObject.SetActive(ModuleManager.GetRoleDataModule().HaveCanUnlock());
    }
    /// <summary>
    /// Restarts play after a respawn. It forces m_isCanOpen so MainUISpriteClick passes its gate,
    /// though that handler still returns early for level matches. Afterwards it closes the view and
    /// turns operation listening off.
    /// </summary>
    public void RespawnGame()
    {
        if (GetGameDataModule().isRespawn)
        {
            m_isCanOpen = true;
            MainUISpriteClick(null);
            SetHandState(true);
            panel_chapter.SetActive(false);
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;
        }
    }

    #endregion

    #region Box
    bool isInitAudio;
    /// <summary>
    /// Rebuilds every box slot from the data module's array. Slots with a box show the open,
    /// unlocking or locked look; empty ones hide their info, button and arrow.
    /// </summary>
    void InitBoxCloumnState()
    {
        isInitBoxComlun = true;
        boxDIs = GetGameDataModule().BoxDM.boxColumnDatas;
        SetBoxColumnDetailState(false);
        // The arrow prompt on locked boxes appears only when no box is unlocking and none is ready
        // to open, so it points at the next box to start.
        var unlockingBox = BoxDM.GetUnlockingBoxDataInfo();
        bool hasUnlockingBox = unlockingBox != null;

        var unlockedBox = BoxDM.GetUnlocedBoxDataInfo();
        bool hasUnlockedBox = unlockedBox != null;

        for (int i = 0; i < boxDIs.Length; i++)
        {
            boxColumnItems[i].boxID = boxDIs[i].boxID;

            boxColumnItems[i].info.SetActive(boxDIs[i].isExist);

            boxColumnItems[i].btn.gameObject.SetActive(boxDIs[i].isExist);

            if (boxDIs[i].isExist)
            {
                // Box rows come from the Box_Sheet1 model by box ID. The per-level variant from
                // GetBoxElementByBoxID is used in the detail view instead.
                boxColumnItems[i].arrowPrompt.SetActive(!hasUnlockingBox && !hasUnlockedBox);
                var item = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(boxDIs[i].boxID);
                // The render texture is created the first time this slot holds a box and kept.
                // Later rebuilds only load the new box model into it.
                if (!box_renderTexDic.ContainsKey(i))
                {
                    box_renderTexDic[i] = Camera_RenderTex.LoadRenderTex(boxColumnItems[i].info.transform);
                }
                box_renderTexDic[i].LoadBox(Camera_RenderTex.boxPath, item.icon);
                boxColumnItems[i].boxState.SetActive(true);

                boxColumnItems[i].iconTex.mainTexture = box_renderTexDic[i].RenderTex;

                // A ready box shows the open look, plays Open3 and always shows its arrow with the
                // unlocked label.
                if (boxDIs[i].unlockState == BoxDataInfo.BoxStateType.UnLocked)
                {
                    //开启效果
                    SetBoxColumnState(boxColumnItems[i], true, false, false);

                    box_renderTexDic[i].PlayAnim(BoxAnimType.Open3.ToString(), 1);
                    boxColumnItems[i].arrowPrompt.SetActive(true);
                    SetBoxArrowState(boxColumnItems[i], false, true);
                }
                else if (boxDIs[i].unlockState == BoxDataInfo.BoxStateType.Unlocking)
                {
                    //解锁中效果
                    SetBoxColumnState(boxColumnItems[i], false, false, true);
                    // CD label starts as the configured hours plus text 1006. RefreshTime then
                    // overwrites it with the live countdown, passing false so it cannot call back
                    // into this rebuild.
                    boxColumnItems[i].CDLabel.text = item.time + " " + LanguageManager.GetInfoByID(1006);
                    boxColumnItems[i].costLabel.text = item.openCost.ToString();
                    RefreshTime(boxDIs[i].leftTime, false);

                    box_renderTexDic[i].PlayAnim(BoxAnimType.Opening.ToString(), 1);
                    boxColumnItems[i].EffOpening.SetActive(true);
                }
                else
                {
                    // A box that is flying into this slot plays Bron1 over flyBoxTime, with its
                    // arrow and all state objects hidden. PlayBornBox rebuilds once more 1.3 s
                    // later, when the slot takes the idle branch.
                    if (isFlyBox && curFlyBoxColumn != null && boxColumnItems[i] == curFlyBoxColumn)
                    {
                        box_renderTexDic[i].PlayAnim(BoxAnimType.Bron1.ToString(), flyBoxTime);
                        ZCoroutineController.CoroutineInit(ZCoroutineType.Box_Flying, PlayBornBox(box_renderTexDic[i]));
                        boxColumnItems[i].arrowPrompt.SetActive(false);
                        SetBoxColumnState(boxColumnItems[i], false, false, false);
                    }
                    else
                    {
                        box_renderTexDic[i].PlayAnim(BoxAnimType.Ilde.ToString(), 1);
                        //待解锁效果
                        SetBoxColumnState(boxColumnItems[i], false, true, false);
                    }
                    // Locked boxes show their unlock duration in hours, for example "3 " followed
                    // by text 1006, and the locked arrow label.
                    boxColumnItems[i].lockTimeLabel.text = item.time + " " + LanguageManager.GetInfoByID(1006);
                    SetBoxArrowState(boxColumnItems[i], true, false);
                }
            }
            else
            {

                boxColumnItems[i].arrowPrompt.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Ends the birth animation. It clears isFlyBox before the rebuild, so this time the slot gets
    /// the idle look instead of replaying the birth.
    /// </summary>
    IEnumerator PlayBornBox(Camera_RenderTex cr)
    {
        yield return new WaitForSeconds(1.3f);
        isFlyBox = false;
        cr.PlayAnim(BoxAnimType.Ilde.ToString(), 1);
        InitBoxCloumnState();
    }
    void SetBoxArrowState(BoxColumnItem bi, bool showLocked, bool showUnlocked)
    {
        bi.arrowLabelLocked.SetActive(showLocked);
        bi.arrowLabelUnlocked.SetActive(showUnlocked);
    }
    /// <summary>
    /// The three flags map to the open, locked and timing objects; the callers in this class turn
    /// on exactly one or none.
    /// </summary>
    void SetBoxColumnState(BoxColumnItem bi, bool openState, bool lockState, bool timingState)
    {
        bi.openObj.SetActive(openState);
        bi.lockObj.SetActive(lockState);
        bi.timingObj.SetActive(timingState);
    }
    #endregion


    #region OnClose
    /// <summary>
    /// Undoes the per-visit setup from ViewOpen. It closes the level UI, removes the
    /// GAMESTARTVIEWMODULE coroutine and the video listeners, and resets the main tab's scale and
    /// position.
    /// </summary>
    public void ViewClose()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);

        GetGameDataModule().MainUIState = 0;
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.GAMESTARTVIEWMODULE);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        btn_Main.localScale = Vector3.one;
        // The main tab's parent goes back to a fixed local y of 88.98438 on each close.
        btn_Main.parent.localPosition = new Vector3(0, 88.98438f, 0);
        // Lets banners show again outside this view; ViewOpen clears the flag.
        GameDataModule.isCanShowBanner = true;
        foreach (var _btnStateInfo in mainBtnStateDic)
        {
            // Every tab animator is put back to "New State", so the next open starts with no tab
            // in "on" or "off".
            _btnStateInfo.Value.animator.Play("New State");
        }
    }
    void CheckViewVideo()
    {
        // The star-video button shows only while an ad is ready. A ready ad also re-arms
        // VideoSpriteClick by clearing alreadyViewVideo.
        bool _hasVideo = MimoSdk.Instance.isReadyVideoAd();

        VideoButton.gameObject.SetActive(_hasVideo);

        // Shows "+100", the same amount YieldDoVideoReward adds.
        AddStarLabel.text = "+" + 100;

        if (_hasVideo)
        {
            alreadyViewVideo = false;
        }
    }
    /// <summary>
    /// for box video
    /// </summary>
    /// <param name="mValue"></param>
    void OnViewVideo_Box(object mValue)
    {
        // Acts only when Show_Box_Video started the ad. Null and non-reward callbacks are ignored.
        if (!isViewBoxVideo)
            return;

        if (mValue == null)
            return;

        if ((VideoCallBack)mValue == VideoCallBack.Reward)
        {
            isViewBoxVideo = false;
            // A reward passes 3600 to CutTime. Its boolean result picks message 1126 when true and
            // 1125 otherwise.
            var _isComplete = BoxManager.Instance.CutTime(3600);
            UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_BoxTime_complete);

            ViewTools.OpenBoxWindUI(LanguageManager.GetInfoByID(_isComplete ? 1126 : 1125));
        }
    }
    void OnViewVideo(object mValue)
    {
        // The star reward is skipped while a box video is pending, or when VideoSpriteClick did
        // not start this ad, so a single callback never pays both rewards.
        if (isViewBoxVideo || !alreadyViewVideo)
            return;

        if (mValue == null)
            return;

        if ((VideoCallBack)mValue == VideoCallBack.Reward)
        {
            DoVideoReward();
        }
    }
    void DoVideoReward()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.WATCHSETTLEVIDEO);

        // The reward runs in a KAsync coroutine so the one-second wait does not block the
        // callback.
        KAsync.Start().Coroutine(YieldDoVideoReward());
    }
    IEnumerator YieldDoVideoReward()
    {
        yield return new WaitForSeconds(1);

        // CheckViewVideo runs before the new total is sent, so the button and alreadyViewVideo
        // reflect the next ad first.
        CheckViewVideo();

        // Only the sum is computed here, for example 250 stars becomes 350. It travels in
        // CC_REFRESH_VIDEOGETSTAR, which OperateEvent passes to StarPlayTween.
        int _starCount = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).StarCount + 100;

        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_VIDEOGETSTAR, _starCount));
    }
    #endregion


    public void RegisterEvents(ZEventManager eventSystem)
    {
        // These registrations route the listed IDs to OperateEvent. EVEMT_CHANGEMAINMENUALPHA is
        // not among them.
        eventSystem.EventRegister((int)EventConst.EVEMT_UNDERLOAD, this);
        eventSystem.EventRegister((int)ZEventType.CC_SHOW_UNLOCKED, this);
        eventSystem.EventRegister((int)ZEventType.CC_SHOW_LOCKED, this);
        eventSystem.EventRegister((int)ZEventType.CC_SHOW_NEXTUNLOCKED_ROLE, this);
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_STARCOUNT, this);
        eventSystem.EventRegister((int)ZEventType.CC_START_GAME, this);
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_VIDEOGETSTAR, this);
    }
    public void OperateEvent(ZEventData eventObject)
    {
        if (m_gameobject == null)
            return;

        switch (eventObject.m_eventId)
        {
            // Unlocked role: the hand and background collider are enabled, and the unlock button
            // is hidden with its rotation tween stopped and rotation reset.
            case (int)ZEventType.CC_SHOW_UNLOCKED:
                m_roleLockType = RoleLockType.Role_Unlocked;
                bgBoxCollider.enabled = true;
                HAND.SetActive(true);
                PomptLabel.gameObject.SetActive(false);
                UnlockButton.gameObject.SetActive(false);
                UnlockButton.GetComponent<TweenRotation>().enabled = false;
                UnlockButton.transform.localRotation = Quaternion.identity;
                gift = eventObject.m_eventObject as LocalModels.Bean.Gift_Sheet1;
                break;
            // Locked role: tapping to play is disabled, and the unlock button shows the star cost
            // on the locked background.
            case (int)ZEventType.CC_SHOW_LOCKED:
                m_roleLockType = RoleLockType.Role_Lock;
                bgBoxCollider.enabled = false;
                HAND.SetActive(false);
                PomptLabel.gameObject.SetActive(false);
                gift = eventObject.m_eventObject as LocalModels.Bean.Gift_Sheet1;
                CostNum.text = gift.NeedStar.ToString();
                unlockedBg.SetActive(false);
                lockedBg.SetActive(true);
                UnlockButton.gameObject.SetActive(true);
                break;
            // The next role can be unlocked: same cost display as locked, but on the unlocked
            // background, so UnLockHandler takes the unlock branch.
            case (int)ZEventType.CC_SHOW_NEXTUNLOCKED_ROLE:
                m_roleLockType = RoleLockType.Role_CanUnlock;
                bgBoxCollider.enabled = false;
                HAND.SetActive(false);
                PomptLabel.gameObject.SetActive(false);
                gift = eventObject.m_eventObject as LocalModels.Bean.Gift_Sheet1;
                CostNum.text = gift.NeedStar.ToString();
                unlockedBg.SetActive(true);
                lockedBg.SetActive(false);
                UnlockButton.gameObject.SetActive(true);
                break;
            case (int)EventConst.EVEMT_UNDERLOAD:
                // When the view is active, the next-day button is hidden.
                if (m_gameobject.activeSelf)
                    SwitchLockState(LockState.NULL);
                break;
            case (int)ZEventType.CC_REFRESH_STARCOUNT:
                // The payload must be a boxed int; any other type makes the cast throw.
                int count = (int)eventObject.m_eventObject;
                if (starNum != null)
                    starNum.text = count.ToString();
                break;
            case (int)ZEventType.CC_START_GAME:
                // Forces the open gate and starts a run directly; the other gates in
                // MainUISpriteClick still apply.
                m_isCanOpen = true;
                MainUISpriteClick(null);
                break;
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                LanguageType type = (LanguageType)eventObject.m_eventObject;
                OnLanguageChange(type);
                break;
            case (int)ZEventType.CC_REFRESH_VIDEOGETSTAR:
                // Routes the video reward total into the star tween, which publishes
                // CC_REFRESH_STARCOUNT when it finishes.
                if (m_gameobject != null)
                    StarPlayTween((int)eventObject.m_eventObject);
                break;
            case (int)EventConst.EVEMT_CHANGEMAINMENUALPHA:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// For play star tween
    /// </summary>
    /// <param name="_starcount"></param>
    void StarPlayTween(int _starcount)
    {
        // The count is stored and sent only when the scale tween ends, so the star label changes
        // after the animation.
        starCount = _starcount;
        var _tweenScale = starObj.GetComponent<TweenScale>();
        _tweenScale.ResetToBeginning();
        _tweenScale.Play();
        _tweenScale.AddOnFinished(new EventDelegate.Callback(starTweenFinished));
    }
    void starTweenFinished()
    {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_STARCOUNT, starCount));
    }
    void RefreshDiamon(object data)
    {
        // Reads the current diamond total from the data module; the argument is ignored.
        DiamondNum.text = GetGameDataModule().GetDiamond().ToString();
    }

    #region Drag
    /// <summary>
    /// Drag state: mDifference is the first sample of a drag, mLastPos the last offset from it, and
    /// mMomentum the smoothed motion.
    /// </summary>
    protected Vector3 mLastPos;
    private Vector3 mDifference;
    public UIScrollView.Movement movement;
    private bool notDrag;
    protected Vector3 mMomentum = Vector3.zero;

    /// <summary>
    /// 横向滑动
    /// </summary>
    /// <param name="mObject"></param>
    private void e_OP_Drag_Horizontal(object mObject)
    {
        if (cantDrag() || notDrag)
            return;

        // Leaving the scroll limits set by RefreshBtnFuns latches notDrag and recenters. Further
        // samples in this drag are ignored until the next drag start or end clears the latch.
        if (scroll_main.transform.localPosition.x < GameDefine.UI_mainScrollPositionX_Min)
        {
            notDrag = true;
            centerOn_View.Recenter();
            return;
        }
        if (scroll_main.transform.localPosition.x > GameDefine.UI_mainScrollPositionX_Max)
        {
            notDrag = true;
            centerOn_View.Recenter();
            return;
        }

        // Raw positions are divided by 640, so 320 units of drag becomes 0.5 in scroll space.
        Vector3 _dragPos = (Vector3)mObject;
        _dragPos /= 640f;

        // The first sample after a reset becomes the baseline, so offsets are measured from where
        // the drag began.
        if (mDifference == Vector3.zero)
        {
            mDifference = _dragPos;
        }

        Vector3 _offset = _dragPos - mDifference;

        // Moves by the change since the previous sample, not by the full offset. Offsets 0.10 then
        // 0.25 move 0.10, then 0.15.
        Vector3 _delta = _offset - mLastPos;
        mLastPos = _offset;

        if (_delta.x != 0 || _delta.y != 0 || _delta.z != 0)
        {
            // The delta is converted to the scroll view's local space, stripped of y and z, and
            // converted back, so the panel moves only along its own x axis.
            _delta = scroll_main.transform.InverseTransformDirection(_delta);
            _delta.y = 0;
            _delta.z = 0;
            _delta = scroll_main.transform.TransformDirection(_delta);
        }

        if (scroll_main.dragEffect == UIScrollView.DragEffect.None)
        {
            mMomentum = Vector3.zero;
        }
        else
        {
            // Momentum blends 67% of the way toward old momentum plus delta times 1% of
            // momentumAmount, and is zeroed when the scroll view has no drag effect.
            mMomentum = Vector3.Lerp(mMomentum, mMomentum + _delta * (0.01f * scroll_main.momentumAmount), 0.67f);
        }

        if (scroll_main.iOSDragEmulation && scroll_main.dragEffect == UIScrollView.DragEffect.MomentumAndSpring)
        {
            // With iOS drag emulation and a spring, any overshoot larger than 1 halves the move
            // and the momentum, giving the resistance felt at the ends.
            Vector3 _constraint = scroll_main.panel.CalculateConstrainOffset(scroll_main.bounds.min, scroll_main.bounds.max);
            if (_constraint.magnitude > 1f)
            {
                scroll_main.MoveAbsolute(_delta * 0.5f);
                mMomentum *= 0.5f;
            }
            else
            {
                scroll_main.MoveAbsolute(_delta);
            }
        }
        else
        {
            scroll_main.MoveAbsolute(_delta);
        }
    }

    /// <summary>
    /// Moves to the neighbour of the current view in m_enabledViewList. It stays on the current
    /// view when the neighbour is a locked tab, and recenters when there is no neighbour.
    /// </summary>
    void CenterOnHorizontal(bool isLeft)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/caidan_swipe_09", 1f);

        for (int i = 0; i < m_enabledViewList.Count; i++)
        {
            // The current child is found by viewState's name, so viewState must match a child in
            // the list. If none matches, nothing is recentered.
            if (m_enabledViewList[i] == m_gameobjectDic[viewState.ToString()].transform)
            {
                int _i = isLeft ? i - 1 : i + 1;
                if (_i >= 0 && _i < m_enabledViewList.Count)
                {
                    var _name = m_enabledViewList[_i].name;
                    // Neighbour names are parsed into ViewState. Enum.Parse throws
                    // ArgumentException for a child whose name is not a member.
                    ViewState s = (ViewState)System.Enum.Parse(typeof(ViewState), _name);
                    if (btnFunDic.ContainsKey(s))
                    {
                        // Only the four tabs in btnFunDic can be locked. A locked neighbour
                        // recenters on the current child, so the swipe springs back.
                        if (!GameDataModule.IsUnlockMainBtn(s))
                        {
                            centerOn_View.CenterOn(m_enabledViewList[i], true);
                            return;
                        }
                    }

                    centerOn_View.CenterOn(m_enabledViewList[_i], true);
                }
                else
                {
                    centerOn_View.Recenter();
                }
                return;
            }
        }
    }
    void e_OP_Drag_Start(object mObject)
    {
        // Clears the out-of-bounds latch for the new drag, presses the scroll view and resets the
        // baseline so the first sample sets it.
        notDrag = false;
        if (cantDrag())
            return;
        scroll_main.Press(true);
        mDifference = Vector3.zero;
    }
    void e_OP_Drag_End(object mObject)
    {
        // Clears the latch and, after the drag-mode check, sends a slide event for the main or
        // role view.
        notDrag = false;
        if (cantDrag())
            return;
        if (viewState == ViewState.MainView)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Main);
        }
        else if (viewState == ViewState.RoleView)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Role);
        }
        // The payload must be a DragDirection. A left drag moves to the next view, a right drag to
        // the previous one, and Null recenters.
        DragDirection direction = (DragDirection)mObject;
        switch (direction)
        {
            case DragDirection.Left:
                CenterOnHorizontal(false);
                break;
            case DragDirection.Right:
                CenterOnHorizontal(true);
                break;
            case DragDirection.Null:
                centerOn_View.Recenter();
                break;
            default:
                break;
        }
        // Both baselines reset so the next drag starts from zero.
        mDifference = Vector3.zero;
        mLastPos = Vector3.zero;
    }
    /// <summary>
    /// 检查是否可滑动
    /// </summary>
    /// <returns></returns>
    private bool cantDrag()
    {
        return true;
    }
    /// <summary>
    /// 选定主界面子界面
    /// </summary>
    /// <param name="mObject"></param>
    void On_SelectMainSubView(object mObject)
    {
        // The payload must be a ViewState whose name is a child in the map. Centering updates the
        // tab through OnCenterView.
        viewState = (ViewState)mObject;
        centerOn_View.CenterOn(m_gameobjectDic[viewState.ToString()].transform, true);
    }
    #endregion

    #region ToggleClick
    /// <summary>
    /// These five click handlers only play the tab sound; the switch itself comes from the toggle's
    /// onChange.
    /// </summary>
    void OnClick_Main_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1f);
    }
    void OnClick_Store_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1f);
    }
    void OnClick_Role_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1f);
    }
    void OnClick_Theme_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1f);
    }
    void OnClick_Options_C()
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1f);
    }
    void OnClick_Fatigue()
    {
        // Opens the fatigue panel through the warning view module.
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>(ViewNames.WarningViewModule).DoOpenFatigue();
    }

    void OnClick_Main()
    {
        // Main has no off branch, unlike the other tabs, and sets isFirst before switching.
        viewState = ViewState.MainView;
        isFirst = true;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Home);
    }
    void OnClick_Store()
    {
        // Called when the toggle turns off too: a deselected tab only plays "off". A selected one
        // opens its panel, records the state and recenters.
        if (!m_togDic[ViewState.StoreView.ToString()].value)
        {
            mainBtnStateDic[ViewState.StoreView].animator.Play("off");
            return;
        }
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ShopUI);
        viewState = ViewState.StoreView;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Mall);
    }
    void OnClick_Role()
    {
        if (!m_togDic[ViewState.RoleView.ToString()].value)
        {
            mainBtnStateDic[ViewState.RoleView].animator.Play("off");
            return;
        }
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.Role);
        // The role panel is raised to depth 5000, and the role view module's item info and
        // selection are refreshed after the switch.
        GameLauncher.instance.rolePanelUI.depth = 5000;
        viewState = ViewState.RoleView;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role);
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RoleViewModule>(ViewNames.Role).DeployItemInfo();
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RoleViewModule>(ViewNames.Role).OnSelectRole();
    }
    void OnClick_Theme()
    {
        if (!m_togDic[ViewState.ThemeView.ToString()].value)
        {
            mainBtnStateDic[ViewState.ThemeView].animator.Play("off");
            return;
        }
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ThemeUI);
        viewState = ViewState.ThemeView;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Theme);
    }

    void OnClick_Options()
    {
        if (!m_togDic[ViewState.OptionsView.ToString()].value)
        {
            mainBtnStateDic[ViewState.OptionsView].animator.Play("off");
            return;
        }
        // Options opens no separate panel here; On_ShowView refreshes the ranking grid instead.
        viewState = ViewState.OptionsView;
        SwitchSubView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Ranking);
    }

    private void OnCenterView(GameObject mObject)
    {
        // The centered child's name must be a ViewState member. Turning its toggle on fires that
        // tab's onChange, which completes the switch.
        viewState = (ViewState)System.Enum.Parse(typeof(ViewState), mObject.name);
        m_togDic[viewState.ToString()].value = true;
    }
    
    bool isFirst = true;
    /// <summary>
    /// Recenters on the child for viewState and, when its toggle is on, broadcasts
    /// OnCenter_ViewState, which this class handles in On_ShowView.
    /// </summary>
    private void SwitchSubView()
    {
        foreach (var _togItem in m_togDic)
        {
            if (_togItem.Key == viewState.ToString())
            {
                if (m_gameobjectDic.ContainsKey(_togItem.Key))
                {
                    centerOn_View.CenterOn(m_gameobjectDic[_togItem.Key].transform, false);
                    if (_togItem.Value.value)
                    {
                        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnCenter_ViewState, viewState);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records the shown tab, then restarts each selected animator. The new tab plays "on"; any
    /// previously selected tab plays "off" and loses its flag. Going from Main to Store plays Main
    /// "off" and Store "on".
    /// </summary>
    void On_ShowView(object mObject)
    {
        ViewState _viewState = (ViewState)mObject;
        GetGameDataModule().curViewState = _viewState;

        if (mainBtnStateDic.ContainsKey(_viewState))
            mainBtnStateDic[_viewState].isSelected = true;

        foreach (var _kvp in mainBtnStateDic)
        {
            if (_kvp.Value.isSelected)
            {
                // Turning the animator off and on again restarts it, so Play starts cleanly even
                // mid-animation.
                _kvp.Value.animator.enabled = false;
                _kvp.Value.animator.enabled = true;
                if (_kvp.Key == _viewState)
                {
                    _kvp.Value.animator.Play("on");
                }
                else
                {
                    _kvp.Value.isSelected = false;
                    _kvp.Value.animator.Play("off");
                }
            }
        }
        if (_viewState == ViewState.StoreView)
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ShopViewModule>(ViewNames.ShopUI).RefreshMenu();

            // The first visit to the store while its red point shows records the click, then calls
            // the gift timer handler with 0, which hides the point.
            if (ShopDataModule.isShowRedPoint)
            {
                ShopDataModule.ClickStore();
                On_ShopGiftLimitTImer(0);
            }
        }
        if (_viewState == ViewState.OptionsView)
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RankingViewModule>(ViewNames.m_RankingViewModule).SmoothGrid();
        }
        if (_viewState == ViewState.MainView && !isFirst)
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<LevelViewModule>(ViewNames.LvlUI).RefreshMenu();
        }
    }

    #endregion

    #region CollumSelect
    /// <summary>
    /// Takes slot index's icon for the open-box result screen. It stops any iTween on it, reparents
    /// it at 800 by 800, and records the slot as flying so FlyBoxToComlumn and InitBoxCloumnState
    /// can finish the move.
    /// </summary>
    public void SetBoxIconOnResult(int index, Transform parent, Texture tex)
    {
        var boxItem = LoadBoxColumnItem(index);
        // Destroying leftover iTween components keeps an earlier move from fighting the new parent
        // and position.
        var twsArr = boxItem.iconTex.transform.GetComponents<iTween>();
        for (int i = 0; i < twsArr.Length; i++)
        {
            UnityEngine.Object.Destroy(twsArr[i]);
        }

        boxItem.iconTex.transform.SetParent(parent);
        boxItem.iconTex.transform.localPosition = Vector3.zero;
        boxItem.iconTex.transform.localScale = Vector3.one;
        boxItem.iconTex.mainTexture = tex;
        boxItem.iconTex.width = 800;
        boxItem.iconTex.height = 800;

        curFlyBoxColumn = boxItem;
        isFlyBox = true;
    }

    private BoxColumnItem LoadBoxColumnItem(int index)
    {
        return boxColumnItems[index];
    }

    public void FlyBoxToComlumn()
    {
        // Needs SetBoxIconOnResult first. The coroutine does nothing unless curFlyBoxColumn is set
        // and isFlyBox is true.
        ZCoroutineController.CoroutineInit(ZCoroutineType.Box, FlyBoxComlumnProcess());
    }

    IEnumerator FlyBoxComlumnProcess()
    {
        // Waits one frame before checking the fly state.
        yield return null;
        if (curFlyBoxColumn != null && isFlyBox)
        {
            #region 第一个箱子出现
            // The first box ever unlocks the box panel. The panel is placed at its tween's start
            // position, shown and animated in.
            if (!GameDataModule.IsUnlockBoxColumn())
            {
                GameDataModule.UnlockBoxColumn();
                TweenElement _te = null;
                Panel_Box.transform.localPosition = Panel_Box.GetComponent<TweenPosition>().from;
                Panel_Box.gameObject.SetActive(true);
                ViewTools.PlayTweenElement(_te, Panel_Box.transform, TweentriggerType.NON, 0);
            }
            #endregion

            // The icon is moved back under its slot before the animation, so the local target (45,
            // 135, 0) is in slot space.
            curFlyBoxColumn.iconTex.transform.SetParent(curFlyBoxColumn.icon.transform);
            if (isOpenFly)
            {
                // Shrinks from the current size to 400 by 400 over 0.5 s while MoveTo slides it
                // over flyBoxTime, linearly.
                ViewTools.ChangeWidget(curFlyBoxColumn.iconTex,
                new Vector2(curFlyBoxColumn.iconTex.width, curFlyBoxColumn.iconTex.height),
                new Vector2(400, 400), false, 0.5f, 0);

                iTween.MoveTo(curFlyBoxColumn.iconTex.gameObject, iTween.Hash("position", new Vector3(45, 135, 0), "islocal", true, "time", flyBoxTime, "easetype", iTween.EaseType.linear));

                // The landing sound plays 0.4 s into the flight. Box IDs 1, 2 and 3 pick golden,
                // iron and wooden sounds; other IDs play none.
                yield return new WaitForSeconds(0.4f);
                //audio effect
                if (curFlyBoxColumn.boxID == 1)
                {
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/golden_chest_land_01_sound", 1f);
                }
                else if (curFlyBoxColumn.boxID == 2)
                {
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/iron_chest_land_01_sound", 1f);
                }
                else if (curFlyBoxColumn.boxID == 3)
                {
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/wooden_chest_land_01_sound", 1f);
                }
            }
            else
            {
                // Without the flight the icon snaps to the same size and position the animation
                // would reach.
                curFlyBoxColumn.iconTex.width = 400;
                curFlyBoxColumn.iconTex.height = 400;
                curFlyBoxColumn.iconTex.transform.localPosition = new Vector3(45, 135, 0);
            }
        }
    }

    void RefreshBoxColumn()
    {
        InitBoxCloumnState();
    }
    /// <summary>
    /// Shows or hides the detail panel and its arrows together, and stores the state in the box
    /// data module.
    /// </summary>
    void SetBoxColumnDetailState(bool state)
    {
        boxColumnDetail.gameObject.SetActive(state);
        boxColumnDetail.arrows[0].transform.parent.gameObject.SetActive(state);

        GetGameDataModule().BoxDM.IsOpenedBoxDetial = state;
    }

    void OnClickBoxColumn(GameObject obj)
    {
        // The clicked slot is found by its button. The index then comes from the list position of
        // that item.
        var curSelectItem = boxColumnItems.FirstOrDefault(it => it.btn.gameObject == obj);
        int currentIndex = boxColumnItems.ToList().IndexOf(curSelectItem);

        // Clicking the same slot while its detail is open closes it.
        if (boxColumnDetail.gameObject.activeSelf && currentIndex == curBoxColumeIndex)
        {
            SetBoxColumnDetailState(false);
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Box);
            return;
        }
        // The index is stored before the empty check, so an empty click still changes which slot
        // the other actions use.
        curBoxColumeIndex = currentIndex;
        if (!boxDIs[curBoxColumeIndex].isExist)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_EmptyBox);
            return;
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Box);
        // A ready box skips the detail and opens at once; any other box shows its detail.
        if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.UnLocked)
        {
            ShowOpenBox_OnClickOpen();
            return;
        }
        RefreshDetail();

    }

    void ShowOpenBox_OnClickOpen()
    {
        // Records which box is shown, marks the slot opened in data, opens the open-box view and
        // rebuilds the slots.
        BoxDM.showBoxID = boxDIs[curBoxColumeIndex].boxID;
        BoxDM.OpenBoxColumnData(curBoxColumeIndex);
        isOpenBox = true;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
        RefreshBoxColumn();
    }

    /// <summary>
    /// Fills the detail panel for curBoxColumeIndex. It positions the panel at that slot's anchor,
    /// lists the star and piece rewards and the cost, then picks the sub-panel from the slot's
    /// unlock state.
    /// </summary>
    void RefreshDetail()
    {
        var bi = boxColumnItems[curBoxColumeIndex];

        boxColumnDetail.arrows[0].transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < boxColumnDetail.arrows.Length; i++)
        {
            // Only the arrow whose index matches the selected slot stays active.
            boxColumnDetail.arrows[i].SetActive(i == curBoxColumeIndex);
        }
        boxColumnDetail.transform.position = box_Pos_Arr[curBoxColumeIndex].position;
        // Row data depends on both box ID and roleLvl, so the same box can show different rewards
        // at different levels.
        var item = BoxDM.GetBoxElementByBoxID(bi.boxID, GetGameDataModule().roleLvl);
        boxColumnDetail.boxIcon.spriteName = item.icon;
        boxColumnDetail.titleLabel.text = LanguageManager.GetInfoByID(item.nameIndex);

        boxColumnDetail.boxCommonItems[0].nameLabel.text = ViewTools.GetAwardTypeName(AwardType.Star);
        // Stars show a minimum with a plus sign, for example "20+"; role pieces show the total
        // count.
        boxColumnDetail.boxCommonItems[0].numLabel.text = string.Format("{0}+", item.starMin);

        boxColumnDetail.boxCommonItems[1].nameLabel.text = ViewTools.GetAwardTypeName(AwardType.Rolepiece);
        boxColumnDetail.boxCommonItems[1].numLabel.text = string.Format("{0}", item.totalNum);

        var fixedRewardData = BoxDM.GetBoxFixedRewarInfo(item);
        // The marker and common items show only when the box has fixed rewards.
        if (fixedRewardData != null && fixedRewardData.Length > 0)
        {
            boxColumnDetail.SetCommonItem(fixedRewardData, bi.boxID);
            boxColumnDetail.point.SetActive(true);
        }
        else
        {
            boxColumnDetail.point.SetActive(false);
        }
        boxColumnDetail.costNum_self.text = item.openCost.ToString();
        boxColumnDetail.costNum_other.text = item.openCost.ToString();
        if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.Unlocking)
        {
            SetBoxColumnDetailState(true, false, false);


            // Diamond cost is prorated by remaining time and rounded up: cost 60, 3-hour box, 5400
            // s left gives ceil(60 × 5400 / 10800) = 30, and 1 s left still costs 1.
            // OnClickUnlockBoxRightNow and RefreshTime use the same formula.
            int quotedPrice = Mathf.CeilToInt(item.openCost * (boxDIs[curBoxColumeIndex].leftTime / ((float)item.time * 3600)));

            boxColumnDetail.costNum_self.text = quotedPrice.ToString();
            boxColumnDetail.timeNumLeft_self.text = boxDIs[curBoxColumeIndex].leftTime.ToString();
            OnBoxRefreshTime(boxDIs[curBoxColumeIndex].leftTime);
        }
        else if (boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.Lock)
        {
            // A locked box offers the timed unlock only when no other slot is unlocking (index
            // -1). Otherwise the panel that opens at once for diamonds is shown.
            int _index = GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex();
            if (_index == -1)
            {
                SetBoxColumnDetailState(false, true, false);
            }
            else
            {
                SetBoxColumnDetailState(false, false, true);
            }
            boxColumnDetail.timeNum_will.text = string.Format("{0} {1}", item.time, LanguageManager.GetInfoByID(1006));
        }
        // The detail icon reuses the slot's render texture when one exists.
        if (box_renderTexDic.ContainsKey(curBoxColumeIndex) && box_renderTexDic[curBoxColumeIndex] != null)
            boxColumnDetail.icon_tex.mainTexture = box_renderTexDic[curBoxColumeIndex].RenderTex;
        SetBoxColumnDetailState(true);
    }

    void SetBoxColumnDetailState(bool unlocking_self, bool unlock_will, bool unlocking_other)
    {
        // The three sub-panels: this box unlocking, ready to start, or another box already
        // unlocking.
        boxColumnDetail.unlocking_self.gameObject.SetActive(unlocking_self);
        boxColumnDetail.unlock_will.gameObject.SetActive(unlock_will);
        boxColumnDetail.unlocking_ohter.gameObject.SetActive(unlocking_other);
    }
    void OnClickCloseBoxColumnDetail(GameObject obj)
    {
        SetBoxColumnDetailState(false);
    }
    void OnClickSprite_BoxDetailBGBtn(GameObject obj)
    {
        SetBoxColumnDetailState(false);
    }
    /// <summary>
    /// click btn to unlock box columan
    /// </summary>
    /// <param name="obj"></param>
    void OnClickUnlockBox(GameObject obj)
    {
        // An empty slot only sends the analytics event.
        if (!boxDIs[curBoxColumeIndex].isExist)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_UnlockBox);
            return;
        }
        var item = BoxDM.GetBoxElementByBoxID(boxDIs[curBoxColumeIndex].boxID, GetGameDataModule().roleLvl);
        // Starts the timer in data, with hours turned into seconds: a 3-hour box gets 10800. The
        // slots and detail are redrawn before box_startTimer is sent.
        boxDIs[curBoxColumeIndex].unlockState = BoxDataInfo.BoxStateType.Unlocking;
        boxDIs[curBoxColumeIndex].leftTime = item.time * 3600;
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/unlock_box", 1f);
        RefreshBoxColumn();
        RefreshDetail();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.box_startTimer, string.Empty);
    }
    /// <summary>
    /// click btn to open box columan by diamonds
    /// </summary>
    /// <param name="obj"></param>
    void OnClickUnlockBoxRightNow(GameObject obj)
    {
        // Both the detail buttons that open at once land here. A box not yet unlocking costs its
        // full openCost; an unlocking one costs the prorated price from RefreshDetail.
        var _boxId = boxColumnItems[curBoxColumeIndex].boxID;
        var item = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(_boxId);

        var diamoudCount = GetGameDataModule().GetDiamond();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_DiamondOpenBox);
        var boxDiInfo = GetGameDataModule().BoxDM.GetBoxDataInfo(curBoxColumeIndex);
        var quotedPrice = boxDiInfo.unlockState == BoxDataInfo.BoxStateType.Unlocking ?
            Mathf.CeilToInt(item.openCost * (boxDiInfo.leftTime / ((float)item.time * 3600))) : item.openCost;
        // Diamonds are checked before anything changes. With too few, only message 1040 is shown
        // and the slot is untouched.
        if (quotedPrice <= diamoudCount)
        {
            // Diamonds are spent and the slot marked unlocked before ShowOpenBox_OnClickOpen opens
            // it.
            GetGameDataModule().ChangeDiamond(-quotedPrice);
            GetGameDataModule().BoxDM.UnlockedBoxColumn(curBoxColumeIndex);

            UmengUtils.m_builder.SendMessageByID(GAEventType.Diamond_OpenBox, _boxId.ToString());

            ShowOpenBox_OnClickOpen();
        }
        else
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1040));
        }
    }
    void OnClickViewVideoHurryUpUnlockBox(GameObject obj)
    {
        Show_Box_Video();
    }

    void Show_Box_Video()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_BoxTime, boxColumnItems[curBoxColumeIndex].boxID.ToString());
        // When ShowConnectTips returns true, no ad is attempted.
        if (ViewTools.ShowConnectTips())
        {
            return;
        }
        if (MimoSdk.Instance.isReadyVideoAd())
        {
            // The flag is set before the ad so its reward callback goes to OnViewVideo_Box. When
            // no ad is ready, one is requested and message 1002 is shown.
            isViewBoxVideo = true;
            MimoSdk.Instance.showVideoAD();
        }
        else
        {
            MimoSdk.Instance.loadVideoAd();
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
        }
    }

    void OnBoxRefreshTime(object mValue)
    {
        RefreshTime(mValue);
    }
    /// <summary>
    /// Updates the countdown of the slot the data module reports as unlocking. A payload at or
    /// below zero rebuilds the slots instead, unless judge is false. InitBoxCloumnState passes
    /// false because a rebuild from inside its own loop would recurse.
    /// </summary>
    void RefreshTime(object mValue, bool judge = true)
    {
        // The payload must be a boxed int of seconds.
        var leftTime = (int)mValue;

        if (leftTime <= 0 && judge)
        {
            RefreshBoxColumn();
            return;
        }
        // Seconds become h:m:s text, for example 3725 shows "01:02:05".
        System.TimeSpan _ts = new TimeSpan(0, 0, leftTime);

        var _index = GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex();
        if (_index < 0)
            return;
        BoxDataInfo boxInfo = GetGameDataModule().BoxDM.GetBoxDataInfo(_index);
        if (boxInfo == null)
            return;

        boxColumnItems[_index].CDLabel.text = _ts.ToString();
        // The open detail panel is updated only for the unlocking slot. Its price uses the stored
        // leftTime, not the payload.
        if (boxColumnDetail.gameObject.activeSelf && curBoxColumeIndex == GetGameDataModule().BoxDM.GetUnlockingBoxColumnIndex())
        {
            boxColumnDetail.timeNumLeft_self.text = _ts.ToString();

            var item = BoxDM.GetBoxElementByBoxID(boxInfo.boxID, GetGameDataModule().roleLvl);

            var quotedPrice = Mathf.CeilToInt(item.openCost * (boxInfo.leftTime / ((float)item.time * 3600)));

            boxColumnDetail.costNum_self.text = quotedPrice.ToString();

        }
    }
    void OnBoxEndTimer(object mValue)
    {
        RefreshBoxColumn();
    }

    void OnRefreshDiamond(object data)
    {
    }
    #endregion

    void OnCloseBoxWindow(object obj)
    {
        // When the box window closes while the selected slot still holds a ready box, the open
        // flow runs again.
        if (boxDIs[curBoxColumeIndex].isExist && boxDIs[curBoxColumeIndex].unlockState == BoxDataInfo.BoxStateType.UnLocked)
        {
            ShowOpenBox_OnClickOpen();
        }
    }

    #region Turntable Button
    /// <summary>
    /// Refreshes the turntable button's spins and visibility before handing it over for animation.
    /// </summary>
    public GameObject GetTurntableObj()
    {
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", TurnDM.GetLeftTotalTimes(), TurnDM.GetTotalTimes());
        group_Main_Turntable.SetActive(ModuleManager.GetTurntableDataModule().IsCanShowTurntable());
        return group_Main_Turntable;
    }
    public void StartFlyTurntableObj()
    {
        // Moves the button under the main sprite and plays its tween element.
        group_Main_Turntable.transform.SetParent(MainUISprite.transform);

        TweenElement _te = null;
        ViewTools.PlayTweenElement(_te,
            group_Main_Turntable.transform, TweentriggerType.NON, 0);
    }
    void OnTurntable_Miss_Left_Time(object obj)
    {
        // TimeSpan text "00:02:05" loses its first three characters to read "02:05". At zero the
        // button is hidden.
        group_Main_Turntable_Time_Countdown.text = new TimeSpan(0, 0, TurnDM.left_turn_main_btn).ToString().Remove(0, 3);
        if (TurnDM.left_turn_main_btn == 0)
        {
            group_Main_Turntable.SetActive(false);
        }
    }
    void OnTurntable_Get_One(object obj)
    {
        // Redraws the remaining/total spins after a spin is used.
        group_Main_Turntable_Remain.text = string.Format("{0}/{1}", TurnDM.GetLeftTotalTimes(), TurnDM.GetTotalTimes());
    }
    void OnClickTurntable(object obj)
    {
        // Visibility is rechecked before the turntable view opens.
        group_Main_Turntable.SetActive(ModuleManager.GetTurntableDataModule().IsCanShowTurntable());
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.m_TurntableViewModule);
    }
    #endregion

    void OnClickgroup_Main_Sale(object obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SaleViewModule);
    }
    void On_HomepageGiftLimitTImer(object obj)
    {
        // The payload is seconds left on the homepage gift. At zero the sale button hides,
        // whatever IsCanShowBtn says.
        int _time = (int)obj;
        group_Main_Sale_Time_Countdown.text = new TimeSpan(0, 0, _time).ToString();
        group_Main_Sale.SetActive(_time != 0 && HomePageDM.IsCanShowBtn());
    }

    void On_ShopGiftLimitTImer(object obj)
    {
        int _count = (int)obj;
        // The store red point needs the shop flag, a count above zero and no recorded store click.
        // On_ShowView passes 0 to hide it.
        btnFunDic[ViewState.StoreView].redPoint.SetActive(ShopDataModule.isShowRedPoint && _count > 0 && !ShopDataModule.IsClickStore());
    }
    #region Main Ladder

    public GameObject GetMain_Ladder()
    {
        // Hides the ladder button and its companion and returns the button for the fly animation.
        group_Main_Ladder.SetActive(false);
        other_ladder.SetActive(false);
        return group_Main_Ladder;
    }

    public void StartFlyMain_Ladder()
    {
        // 放置到最顶层
        group_Main_Ladder.transform.SetParent(MainUISprite.transform);

        TweenElement _te = null;
        ViewTools.PlayTweenElement(_te,
            group_Main_Ladder.transform,
            TweentriggerType.NON, 0);
        // After the flight the button is reparented and tappable, and the companion object shows
        // again.
        group_Main_Ladder.GetComponent<BoxCollider>().enabled = true;
        other_ladder.SetActive(true);
    }

    #endregion
    #region  main_btn
    //----存储按钮激活图片
    public GameObject GetFlyMainBtnObj(ViewState vs)
    {
        // The tab's fly object is shown and returned. vs must be one of the four lockable tabs.
        btnFunDic[vs].flyObj.SetActive(true);

        return btnFunDic[vs].flyObj;
    }

    //开始解锁
    public void StartFlyMainBtnObj(ViewState vs)
    {
        // The fly object starts 500 units above the button group before its tween plays.
        btnFunDic[vs].flyObj.transform.SetParent(Group_Btn.transform);

        btnFunDic[vs].flyObj.transform.localPosition = new Vector3(0, 500, 0);

        ZCoroutineController.CoroutineInit(ZCoroutineType.Box_Flying, OnFlyMainBtnEnd(vs));
    }

    IEnumerator OnFlyMainBtnEnd(ViewState vs)
    {
        // The tween element is stored back on the tab item so later calls reuse it.
        btnFunDic[vs].te = ViewTools.PlayTweenElement(btnFunDic[vs].te,
                btnFunDic[vs].flyObj.transform,
                TweentriggerType.NON, 0);

        // The first unlocked main button brings FunBtns in from its tween start position.
        if (!GameDataModule.IsUnlockMainBtn_One())
        {
            var _tweenP = FunBtns.GetComponent<TweenPosition>();
            FunBtns.localPosition = _tweenP.from;
            FunBtns.gameObject.SetActive(true);
            _tweenP.ResetToBeginning();
            _tweenP.Play(true);
        }
       // After 0.7 s the tab is unlocked in data. RefreshBtnFuns runs a frame later so it reads
       // the new flag, and the fly object is hidden one more frame after that.
       yield return new WaitForSeconds(0.7f);
        //通知为解锁
        GameDataModule.UnlockMainBtn(vs);
        yield return null;
        RefreshBtnFuns();
        yield return null;
        btnFunDic[vs].flyObj.SetActive(false);
    }
    #endregion

    #region  click button event
    /// <summary>
    /// Main UISprite click event
    /// </summary>
    private void MainUISpriteClick(object obj)
    {
        // Level matches never start from this tap; they start through OnEnterChapterLVL.
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            return;

        if (!m_isCanOpen)
            return;

        // Taps are ignored while the box detail panel is open.
        if (boxColumnDetail.gameObject.activeSelf)
            return;

        // A theme with trial plays left has its counter reset to 0 and saved, then the run starts.
        // Otherwise the run starts only if the theme can be played.
        if (GetGameDataModule().ThemeDM.GetCurThemeData().tryTimes != 0)
        {
            GetGameDataModule().ThemeDM.GetCurThemeData().tryTimes = 0;
            GetGameDataModule().ThemeDM.SaveCurThemeData();
        }
        else if (!GetGameDataModule().ThemeDM.IsCanCurPlayTheme())
        {
            return;
        }

        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);

        // Operation listening stays off until LadderStartStep turns it on after the delay
        // coroutine.
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;
        ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, this.delay());
        // Theme-start analytics are sent only for fresh runs, not respawns; Point and Point1 also
        // get their own event.
        if (!GetGameDataModule().isRespawn)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_gamestart, ((int)GetGameDataModule().ThemeDM.curThemeType).ToString());
            switch (GetGameDataModule().ThemeDM.curThemeType)
            {
                case ThemeType.Point:
                    UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point);
                    break;
                case ThemeType.Point1:
                    UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point1);
                    break;
                default:
                    break;
            }

        }

        // The FPS object is created on the first run that finds it missing.
        if (!FPS.isCompleted)
        {
            FPS.CreateFPS();
        }
    }
    /// <summary>
    /// Starts an infinite run with the same steps as MainUISpriteClick but with none of its gates:
    /// no open delay, match-type, box-detail or theme checks.
    /// </summary>
    private void InfiniteStartGame()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);

        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetOpController.m_opListen.IsListen = false;
        ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, this.delay());
        if (!GetGameDataModule().isRespawn)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_gamestart, ((int)GetGameDataModule().ThemeDM.curThemeType).ToString());
            switch (GetGameDataModule().ThemeDM.curThemeType)
            {
                case ThemeType.Point:
                    UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point);
                    break;
                case ThemeType.Point1:
                    UmengUtils.m_builder.SendMessageByID(GAEventType.theme_start_point1);
                    break;
                default:
                    break;
            }

        }

        if (!FPS.isCompleted)
        {
            FPS.CreateFPS();
        }
    }

    void RATESpriteClick(GameObject gameobject)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }

    void OpitionSpriteClick(GameObject gameobject)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SETTING);
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Option);
    }

    /// <summary>
    /// One ad per VideoSpriteClick: the flag blocks repeats and is cleared by CheckViewVideo when a
    /// new ad is ready. Without a ready ad nothing happens.
    /// </summary>
    void VideoSpriteClick()
    {
        if (alreadyViewVideo)
            return;

        if (MimoSdk.Instance.isReadyVideoAd())
        {
            alreadyViewVideo = true;
            MimoSdk.Instance.showVideoAD();
        }
    }

    /// <summary>
    /// Both next-day handlers open the same role-lock view; SwitchLockState picks which one is
    /// attached.
    /// </summary>
    void OnClickNextDayButtonForLock(GameObject gameobject)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ROLELOCK);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
    }
    void OnClickNextDayButtonForUnLock(GameObject gameobject)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ROLELOCK);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
    }

    #region Chapter
    void OnClickChapterLeftBtn(object obj)
    {
        // Sends -1 or +1 as a chapter delta. The listener completes the change and
        // On_ChangeChapterComplete brings the arrows and dots up to date here.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapter, -1);
    }
    void OnClickChapterRightBtn(object obj)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapter, 1);
    }
    #endregion

    #region 体力
    private void RefreshFatigueCoolDown(object mObject)
    {
        int _second = (int)mObject;
        // Shows minutes and seconds, for example 125 shows "02:05". The first argument, hours, is
        // not in the format.
        string _dateFormat = string.Format("{1:d2}:{2:d2}", _second / 3600, _second % 3600 / 60, _second % 60);
        // At full fatigue the cooldown label is empty.
        lbl_FatigueTime.text = ModuleManager.GetGameDataModule().FatiguePoint >= GameDefine.MaxFatiguePoint ? string.Empty : _dateFormat;
    }

    private void OnRefresh_fatiguePoint(object mData)
    {
        int _fatiguePoint = (int)mData;
        // The current value is red at zero and white otherwise, written with color tags: 3 points
        // gives "[ffffff]3[ffffff]/" followed by the maximum.
        string _color = _fatiguePoint > 0 ? "[ffffff]" : "[ff0000]";
        lblFatiguePoint.text = string.Format("{0}{1}[ffffff]/{2}", _color, _fatiguePoint, GameDefine.MaxFatiguePoint);
    }
    #endregion
    void OnClickInfiniteStart()
    {
        InfiniteStartGame();
    }

    #endregion
    public void SetActiveLogo(bool active)
    {
        if (m_logo != null)
        {
            m_logo.SetActive(active);
        }
    }
    /// <summary>
    /// The three lock states share the button. LOCK stops and resets the rotation tween and starts
    /// a countdown coroutine, UNLOCK spins the button and shows text 1, NULL hides it.
    /// </summary>
    private void SwitchLockState(LockState lockState)
    {
        var _tween = m_nextDayButton.m_button.GetComponent<TweenRotation>();
        switch (lockState)
        {
            case LockState.LOCK:
                m_nextDayButton.m_button.SetActive(true);
                m_nextDayButton.m_lockSprite.SetActive(false);
                _tween.ResetToBeginning();
                _tween.transform.localRotation = Quaternion.identity;
                _tween.enabled = false;
                RefreshTimeLeft();
                // Each state replaces the click handler instead of adding one, so only one handler
                // is attached at a time.
                UIEventListener.Get(m_nextDayButton.m_button).onClick = OnClickNextDayButtonForLock;
                // Wait polls every 0.5 s and switches to UNLOCK when the countdown reaches zero.
                ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, this.Wait());
                break;
            case LockState.UNLOCK:
                m_nextDayButton.m_button.SetActive(true);
                m_nextDayButton.m_lockSprite.SetActive(false);
                _tween.ResetToBeginning();
                _tween.PlayForward();
                // The gift state moves from 0 to 1 on the first unlock, sending its analytics
                // event once.
                if (GetGameDataModule().NextDayGiftState == 0)
                {
                    GetGameDataModule().NextDayGiftState = 1;
                    UmengUtils.m_builder.SendMessageByID(GAEventType.NextDay_Gift_CanGet);
                }
                SetNextButtonLabel();
                UIEventListener.Get(m_nextDayButton.m_button).onClick = OnClickNextDayButtonForUnLock;
                break;
            case LockState.NULL:
                m_nextDayButton.m_button.SetActive(false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Reschedules itself under the same coroutine type until the remaining time is zero or less,
    /// then switches the button to UNLOCK.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        TimeSpan _timespan = RefreshTimeLeft();
        if (_timespan <= TimeSpan.Zero)
        {
            _timespan = TimeSpan.Zero;
            SwitchLockState(LockState.UNLOCK);
        }
        else
        {
            ZCoroutineController.CoroutineInit(ZCoroutineType.GAMESTARTVIEWMODULE, this.Wait());
        }
    }
    TimeSpan RefreshTimeLeft()
    {
        // Label uses the hours, minutes and seconds components, for example 5 h 3 min 9 s shows
        // "05:03:09".
        TimeSpan _timespan = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).GetNextDayTimeSpan();

        m_nextDayButton.m_text.GetComponent<UILabel>().text = _timespan.Hours.ToString("00") + ":" + _timespan.Minutes.ToString("00") + ":" + _timespan.Seconds.ToString("00");

        return _timespan;
    }
    /// <summary>
    /// The three setters null-check their labels, so OnLanguageChange is safe before ViewInit.
    /// </summary>
    private void SetNextButtonLabel()
    {
        if (m_nextDayButton != null)
        {
            m_nextDayButton.m_text.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(1);
        }
    }
    private void SetUnlockLebal()
    {
        if (m_unlockLebal != null)
        {
            m_unlockLebal.text = LanguageManager.GetInfoByID(2);
        }
    }
    private void SetHANDLabel()
    {
        if (m_HANDLabel != null)
        {
            m_HANDLabel.text = LanguageManager.GetInfoByID(17);
        }
    }
    /// <summary>
    /// Reapplies the button label, unlock label and hand text in the new language. Box slots are
    /// rebuilt only after the first InitBoxCloumnState.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetNextButtonLabel();
        SetUnlockLebal();
        SetHANDLabel();
        if (isInitBoxComlun)
            InitBoxCloumnState();

        RefreshChapter_Desc();
    }

    #region 梯子
    void e_RefreshLadderRanking(object mValue)
    {
        // Ladder type icon, rank number and rank suffix text come from the ladder module, not from
        // the payload.
        pic_Main_Ladder_Type.spriteName = ViewTools.GetLadderTypeIcon(ModuleManager.GetLadderDataModule().GetMyLadderType);
        lbl_Main_Ladder_Rank.text = ModuleManager.GetLadderDataModule().GetMyRanking().ToString();
        lbl_Main_Ladder_Rank_Text.text = ViewTools.GetLadderThInfo(ModuleManager.GetLadderDataModule().GetMyRanking());
    }
    void e_RefreshLadderID(object mValue)
    {
        LadderDataElement _ladderDataElement = mValue as LadderDataElement;

        pic_Main_Ladder_IconBG.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
        pic_Main_Ladder_Icon.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
        // The name comes from the payload's element. Its ladderName must be numeric text, or
        // int.Parse throws FormatException.
        lbl_Main_Ladder_Name.text = LanguageManager.GetInfoByID(int.Parse(_ladderDataElement.LadderData.ladderName));
    }
    void e_Ladder_PerSecond(object mValue)
    {
        int _timer = (int)mValue;
        // Seconds are shown as h:m:s, for example 3725 shows "01:02:05", and 0 clears the label.
        string _dateFormat = string.Format("{0:d2}:{1:d2}:{2:d2}", _timer / 3600, _timer % 3600 / 60, _timer % 60);
        lbl_Main_Ladder_Time.text = _timer == 0 ? string.Empty : _dateFormat;
    }
    void OnClickSprite_Ladder(object mObject)
    {
        // When ShowConnectTips returns true, nothing else happens. Otherwise, with local time,
        // this view is swapped for LadderUI.
        if (ViewTools.ShowConnectTips())
            return;
        if (LocalTime.HaveLocal)
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.GAME_START_VIEW);
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.LadderUI);
        }
    }
    #endregion

    public Vector3 GetLadderGroupPosition()
    {
        // World position of the normal ladder group, read while it may be hidden.
        return group_Main_Ladder_Normal.transform.position;
    }

    /// <summary>
    /// Animation state for one tab. On_ShowView keeps isSelected true only for the tab shown last.
    /// </summary>
    public class MainBtnStateInfo
    {
        public bool isSelected;
        public Animator animator;
    }
}
