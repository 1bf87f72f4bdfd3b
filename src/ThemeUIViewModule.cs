/*
 * Builds and runs the theme selection strip inside the game-start screen's theme view. ViewInit
 * creates the prefab and wires the drag and centering hooks. ViewOpen moves it under the main
 * theme view, takes a snapshot of the theme data into datas and calls RefreshTheme to fill one
 * ThemeItem per entry. Vertical drags snap the grid to the next or previous item, and the
 * centering callback highlights that item and records it as centerThemeDataInfo and
 * curCenterIndex. The use, try-by-video and diamond-unlock actions all act on centerThemeDataInfo,
 * so they rely on a centering callback having run first. CheckBGAndEff creates one background and
 * scene effect per theme on first need and cross-fades to the centred one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//提示所有皮肤信息界面
public class ThemeUIViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    #region 属性
    public string GetName()
    {
        return ViewNames.ThemeUI;
    }
    private GameObject m_gameobject;
    /// <summary>
    /// Child objects of the prefab keyed by name, filled in ViewInit; the Dictionary indexer throws
    /// if a name such as "ThemeGrid" is absent from the prefab.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;
    #endregion
    #region 成员属性

    private UIGrid themeGrid;
    private UICenterOnChild themeCenterOnChild;
    private UICenterScale themeCenterScale;
    /// <summary>
    /// Template that RefreshTheme clones; it is hidden on every refresh so only the clones appear
    /// in the grid.
    /// </summary>
    private ThemeItem themeItem;//皮肤原型
    /// <summary>
    /// Clones in grid order, where index i always displays datas[i]; the list only grows, and
    /// clones past datas.Count stay hidden after a refresh.
    /// </summary>
    private List<ThemeItem> themesList = new List<ThemeItem>();//实例化的皮肤元素
    /// <summary>
    /// Taken from the theme dictionary's values on each ViewOpen; its order is the item order in
    /// the grid.
    /// </summary>
    private List<ThemeDataModule.ThemeDataInfo> datas;
    /// <summary>
    /// Last centred item; compared in HandleOnCenterCallback so repeated callbacks for the same
    /// object do nothing.
    /// </summary>
    private GameObject centerObj;//居中元素
    /// <summary>
    /// Index into themesList that e_OP_Drag_End steps from; it is 0 until the first centering.
    /// </summary>
    private int curCenterIndex = 0;//当前居中索引
    /// <summary>
    /// Null until the first centering callback; CheckCurTheme and CheckBGAndEff return early while
    /// it is null, and every button handler reads it.
    /// </summary>
    private ThemeDataModule.ThemeDataInfo centerThemeDataInfo;//居中的皮肤信息
    /// <summary>
    /// Set only when this view shows a video ad, so OnViewVideo_Theme ignores video results started
    /// by other views; cleared on reward and on each ViewOpen.
    /// </summary>
    public bool isViewVideo;
    #endregion


    #region  视图方法
    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }
    private LocalModels.LocalModelManager localModelM
    {
        get
        {
            return ZEntity<LocalModels.LocalModelManager>.GetEntity();
        }
    }

    /// <summary>
    /// Removes the two drag listeners added in ViewInit; the video listener is paired separately
    /// with ViewOpen and ViewClose.
    /// </summary>
    public void ViewDestory()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_OP_Drag_End, e_OP_Drag_End);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_OP_Drag_Start, e_OP_Drag_Start);
    }

    public GameObject ViewInit()
    {
        m_gameobject = UnityEngine.Object.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIThemeUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        themeItem = m_gameobjectDic["ThemeItem"].GetComponent<ThemeItem>();
        themeGrid = m_gameobjectDic["ThemeGrid"].GetComponent<UIGrid>();
        themeCenterOnChild = m_gameobjectDic["ThemeGrid"].GetComponent<UICenterOnChild>();
        themeCenterScale = m_gameobjectDic["ThemeGrid"].GetComponent<UICenterScale>();
        // The grid's centering component reports each newly centred child here, and this callback
        // is the only place where the selection state changes.
        themeCenterScale.onCenter = HandleOnCenterCallback; ;

        // Drag start and end are global events, so each handler first checks that the theme view
        // is the active sub-view.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_End, e_OP_Drag_End);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Start, e_OP_Drag_Start);
        scrollview = m_gameobjectDic["ThemeScrollView"].GetComponent<UIScrollView>();
        // The scroll view's own drag start only sends the slide analytics event.
        scrollview.onDragStarted += OnDragStarted_scrollview;
        return m_gameobject;
    }
    private UIScrollView scrollview;


    private void OnDragStarted_scrollview()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Theme);
    }
    /// <summary>
    /// Set in ViewOpen; backgrounds are found and cloned under this transform.
    /// </summary>
    private UnityEngine.Transform mainThemeView;
    /// <summary>
    /// One background per theme type: Point is the scene's existing WindowBackground3, and other
    /// types get clones made by CheckBGAndEff.
    /// </summary>
    Dictionary<ThemeType, Transform> bgDic = new Dictionary<ThemeType, Transform>();
    Dictionary<ThemeType, GameObject> bgEffDic = new Dictionary<ThemeType, GameObject>();//背景特效
    /// <summary>
    /// 滑动
    /// </summary>
    /// <param name="obj"></param>
    void e_OP_Drag_Start(object obj)
    {
        if (GetGameDataModule().curViewState != GameStartViewModule.ViewState.ThemeView)
        {
            return;
        }
        // Sets IsRecenter back to true, which e_OP_Drag_End clears for up and down swipes.
        themeCenterOnChild.IsRecenter = true;
    }

    /// <summary>
    /// 滑动结束
    /// </summary>
    /// <param name="obj"></param>
    void e_OP_Drag_End(object obj)
    {
        // The snap sound plays for the theme, role and store views, although the stepping below
        // applies only to the theme view.
        if (GetGameDataModule().curViewState == GameStartViewModule.ViewState.ThemeView ||
            GetGameDataModule().curViewState == GameStartViewModule.ViewState.RoleView ||
            GetGameDataModule().curViewState == GameStartViewModule.ViewState.StoreView)
        {
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/target_01_sound", 1f);
        }
        if (GetGameDataModule().curViewState != GameStartViewModule.ViewState.ThemeView)
        {
            return;
        }
        if (!GetGameDataModule().IsSliderEffect())
        {
            return;
        }
        DragDirection direction = (DragDirection)obj;
        // Up steps to the next item and Down to the previous one, ignoring indices past either
        // end. Example: with 3 themes and curCenterIndex 2, Up gives 3, which fails 3 < 3, so
        // nothing is centred and the grid stays on the last item.
        if (direction == DragDirection.Up)
        {
            themeCenterOnChild.IsRecenter = false;
            int nextIndex = curCenterIndex + 1;
            if (nextIndex < themesList.Count)
            {
                themeCenterOnChild.CenterOn(themesList[nextIndex].transform, true);
            }
        }
        else if (direction == DragDirection.Down)
        {
            themeCenterOnChild.IsRecenter = false;
            int nextIndex = curCenterIndex - 1;
            if (nextIndex < themesList.Count && nextIndex >= 0)
            {
                themeCenterOnChild.CenterOn(themesList[nextIndex].transform, true);
            }
        }
        else
        {
            // Any other direction re-enables recentering and snaps back through Recenter.
            themeCenterOnChild.IsRecenter = true;
            themeCenterOnChild.Recenter();
        }
    }
    /// <summary>
    /// 居中回调
    /// </summary>
    /// <param name="centeredObject"></param>
    private void HandleOnCenterCallback(GameObject centeredObject)
    {
        if (centerObj != centeredObject)
        {
            if (datas == null || datas.Count == 0 || themesList.Count == 0)
            {
                return;
            }
            // Positions in themesList and datas match, which is why this index is checked against
            // datas.Count.
            int index = themesList.FindIndex(it => it.gameObject == centeredObject);
            if (index >= datas.Count)
            {
                return;
            }
            for (int i = 0; i < themesList.Count; i++)
            {
                if (i == index)
                {
                    // Fades the centred item from 0.5 to 1 alpha and every other item from 1 to
                    // 0.5; the centred item's per-theme effect is created once, cached in eff_,
                    // and shown only while centred.
                    ViewTools.ChangeAlpha(themesList[i].GetComponent<UISprite>(), 0.5f, 1.0f, false, 0.5f);
                    var themeConfig = localModelM.GetTheme_sheetModelInstance().GetElementById((int)datas[i].type);
                    if (themesList[i].eff_ == null)
                    {
                        themesList[i].eff_ = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>(CommonDefine.ResourcesPath_Effect + themeConfig.effName));
                        themesList[i].eff_.transform.SetParent(themesList[i].eff_parent.transform);
                        themesList[i].eff_.transform.localPosition = Vector3.zero;
                    }
                    themesList[i].eff_parent.gameObject.SetActive(true);
                }
                else
                {
                    ViewTools.ChangeAlpha(themesList[i].GetComponent<UISprite>(), 1.0f, 0.5f, false, 0.5f);
                    themesList[i].eff_parent.gameObject.SetActive(false);
                }
            }
            // The selection fields are updated after the visuals, then CheckCurTheme re-renders
            // the list and switches the background to the new theme.
            centerThemeDataInfo = datas[index];
            centerObj = centeredObject;
            curCenterIndex = index;
            CheckCurTheme();
        }
    }

    public void ViewOpen()
    {
        mainThemeView = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetThemeView().transform;
        // Registers the scene's existing background as the Point theme's entry so that
        // CheckBGAndEff uses it instead of making a clone.
        bgDic[ThemeType.Point] = mainThemeView.Find("WindowBackground3");//第一个主题背景


        m_gameobject.transform.parent = mainThemeView;
        m_gameobject.transform.localPosition = Vector3.zero;
        m_gameobject.transform.localEulerAngles = Vector3.zero;
        m_gameobject.transform.localScale = Vector3.one;

        // The snapshot is retaken on every open, so the item list reflects the dictionary as it is
        // at open time.
        datas = GetGameDataModule().ThemeDM.themeDataDic.Values.ToList();
        RefreshTheme();

        isViewVideo = false;
        // Added on each open and removed in ViewClose so ad results reach this view only while it
        // is open.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Theme);
    }


    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Theme);
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {

    }

    public void OperateEvent(ZEventData eventObject)
    {

    }

    /// <summary>
    /// Re-renders every item from datas and the current unlock and selection state, reusing clones
    /// and creating new ones only when datas outgrows themesList; it finishes with CheckBGAndEff.
    /// </summary>
    public void RefreshTheme()
    {
        for (int i = 0; i < themesList.Count; i++)
        {
            themesList[i].gameObject.SetActive(false);
        }
        themeItem.gameObject.SetActive(false);

        // datas stays null until ViewOpen, so a refresh before that only hides the items.
        if (datas == null)
        {
            return;
        }
        for (int j = 0; j < datas.Count; j++)
        {
            if (j >= themesList.Count)
            {
                ThemeItem item = GameObject.Instantiate(themeItem);
                item.transform.SetParent(themeGrid.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                // Buttons are wired once, when a clone is created; the handlers receive no item
                // reference because they act on the centred theme.
                ViewTools.SetBtnFun(item.useBtn.gameObject, OnClickUse, null);
                ViewTools.SetBtnFun(item.tryOneBtn.gameObject, OnClickTry_One, null);
                ViewTools.SetBtnFun(item.unlockBtn.gameObject, OnClick_Unlock, null);
                ViewTools.SetBtnFun(item.selectBtn.gameObject, OnClickTry_Select, null);
                themesList.Add(item);
            }

            var themeConfig = localModelM.GetTheme_sheetModelInstance().GetElementById((int)datas[j].type);
            Texture tex = Resources.Load<Texture>("GameTexture/Theme/" + themeConfig.icon);

            themesList[j].texture.mainTexture = tex;
            themesList[j].nameLabel.text = LanguageManager.GetInfoByID(themeConfig.nameIndex);

            // An unlocked theme shows select if it is not the current theme and unSelect if it is.
            // A locked theme hides use and try and shows its unlock cost.
            bool isUnlock = GetGameDataModule().ThemeDM.IsUnlockTheme(datas[j].type);
            themesList[j].lockObj.SetActive(!isUnlock);
            themesList[j].unlockObj.SetActive(isUnlock);
            if (isUnlock)
            {
                themesList[j].selectBtn.gameObject.SetActive(GetGameDataModule().ThemeDM.curThemeType != datas[j].type);
                themesList[j].unSelectBtn.gameObject.SetActive(GetGameDataModule().ThemeDM.curThemeType == datas[j].type);
            }
            else
            {
                themesList[j].useBtn.gameObject.SetActive(false);
                themesList[j].tryOneBtn.gameObject.SetActive(false);
                themesList[j].unlockCostLabel.text = themeConfig.unlockCost.ToString();
            }
            themesList[j].gameObject.SetActive(true);
        }
        // Re-enabling and repositioning the grid lays out the items that are now active.
        themeGrid.enabled = true;
        themeGrid.Reposition();
        CheckBGAndEff();
    }

    /// <summary>
    /// 点击使用皮肤
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickUse(object obj)
    {
        // Use and Select both apply the centred theme through onClickUseCurTheme.
        onClickUseCurTheme(obj);
    }

    /// <summary>
    /// 点击试一试皮肤
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickTry_One(object obj)
    {
        OnClickButton_Try_Theme(obj);
    }
    /// <summary>
    /// 点击解锁皮肤
    /// </summary>
    /// <param name="obj"></param>
    private void OnClick_Unlock(object obj)
    {
        OnClickButton_UnLock_Theme(obj);
    }

    /// <summary>
    /// 点击选择皮肤
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickTry_Select(object obj)
    {
        onClickUseCurTheme(obj);
    }

    /// <summary>
    /// 尝试使用皮肤
    /// </summary>
    /// <param name="obj"></param>
    void OnClickButton_Try_Theme(object obj)
    {
        // If an ad is ready it is shown and isViewVideo marks this view as waiting; otherwise a
        // load is requested and prompt 1002 is shown, so the player must tap again.
        UmengUtils.m_builder.SendMessageByID(GAEventType.theme_try_video_click);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_try);
        if (MimoSdk.Instance.isReadyVideoAd())
        {
            isViewVideo = true;
            MimoSdk.Instance.showVideoAD();
        }
        else
        {
            MimoSdk.Instance.loadVideoAd();
                        UnityEngine.Debug.Log("loading video ......");
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
        }
    }
    void OnViewVideo_Theme(object mValue)
    {
        // Only Reward results act. Any other callback leaves isViewVideo set, so a later Reward
        // still applies.
        if (mValue == null || !isViewVideo)
        {
            return;
        }
        VideoCallBack callback = (VideoCallBack)mValue;
        if (callback == VideoCallBack.Reward)
        {
            isViewVideo = false;
            // A rewarded trial stores tryTimes = 1 and saves it, then re-renders, applies the
            // theme through CC_CHANGE_THEME and switches back to the main view.
            centerThemeDataInfo.tryTimes = 1;
            GetGameDataModule().ThemeDM.SaveThemeData(centerThemeDataInfo);
            CheckCurTheme();
            UmengUtils.m_builder.SendMessageByID(GAEventType.theme_try_video_complete);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_try_complete);
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_CHANGE_THEME, centerThemeDataInfo.type));
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectMainSubView, GameStartViewModule.ViewState.MainView);
        }
    }
    /// <summary>
    /// 砖石解锁皮肤
    /// </summary>
    /// <param name="obj"></param>
    void OnClickButton_UnLock_Theme(object obj)
    {
        var themeConfig = localModelM.GetTheme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
        // Example: with 500 diamonds and unlockCost 300, 300 is deducted, unlockState becomes 1
        // and the list re-renders; with 200 diamonds, prompt 1040 appears and nothing changes.
        // Because the test is >=, a balance equal to the cost unlocks.
        if (GetGameDataModule().GetDiamond() >= themeConfig.unlockCost)
        {
            GetGameDataModule().ChangeDiamond(-themeConfig.unlockCost);
            centerThemeDataInfo.unlockState = 1;
            GetGameDataModule().ThemeDM.SaveThemeData(centerThemeDataInfo);
            CheckCurTheme();
            UmengUtils.m_builder.SendMessageByID(GAEventType.theme_unlock_star);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_unlock, ((int)centerThemeDataInfo.type).ToString());
        }
        else
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1040));
        }
    }

    /// <summary>
    /// 点击使用当前皮肤
    /// </summary>
    /// <param name="obj"></param>
    void onClickUseCurTheme(object obj)
    {
        // Broadcasts the centred theme's type as the new theme, then asks the game-start view to
        // switch to its main sub-view.
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_CHANGE_THEME, centerThemeDataInfo.type));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectMainSubView, GameStartViewModule.ViewState.MainView);
    }

    //检查当前皮肤
    public void CheckCurTheme()
    {
        // Skips the re-render until some theme has been centred.
        if (centerThemeDataInfo == null)
        {
            return;
        }
        RefreshTheme();
    }
    //检查背景和特效
    void CheckBGAndEff()
    {
        // Nothing is built until a theme is centred, so the first RefreshTheme from ViewOpen
        // changes no background.
        if (centerThemeDataInfo == null)
        {
            return;
        }
        if (!bgDic.ContainsKey(centerThemeDataInfo.type))
        {
            // On first use of a theme, WindowBackground3 is cloned beside itself and given that
            // theme's atlas and sprite from the theme sheet.
            Transform templete = mainThemeView.transform.Find("WindowBackground3");
            Transform bg = Transform.Instantiate(templete);
            bg.SetParent(templete.parent);
            bg.localPosition = Vector3.zero;
            bg.localScale = Vector3.one;
            UISprite sp = bg.GetComponent<UISprite>();
            LocalModels.Bean.Theme_sheet themeConfig = localModelM.GetTheme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
            sp.atlas = Resources.Load<UIAtlas>("Atlas/" + themeConfig.bgAtlas);
            sp.spriteName = themeConfig.bgName;
            bgDic[centerThemeDataInfo.type] = bg;
        }
        if (!bgEffDic.ContainsKey(centerThemeDataInfo.type))
        {
            LocalModels.Bean.Theme_sheet themeConfig = localModelM.GetTheme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
            GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>(CommonDefine.ResourcesPath_Effect + themeConfig.effNameScene));
            // Parented to the background created or registered above, so the bgDic entry must
            // exist before this block runs.
            effect.transform.SetParent(bgDic[centerThemeDataInfo.type].transform);
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            // Starts inactive; the loop below turns on only the centred theme's effect.
            effect.SetActive(false);
            UIPanelSort panelSort = effect.GetComponent<UIPanelSort>();
            if (panelSort != null)
            {
                // Points the effect's sort helper at the main scroll view's panel before calling
                // its Delay.
                panelSort.m_panel = GameStartViewModule.m_MainScrollView.GetComponent<UIPanel>();
                panelSort.Delay();
            }
            bgEffDic[centerThemeDataInfo.type] = effect;
        }
        // Runs on every refresh, so each background restarts its fade to 1 if it is centred and to
        // 0 otherwise, even when the centred theme is unchanged.
        foreach (var item in bgDic)
        {
            if (item.Key == centerThemeDataInfo.type)
            {
                ViewTools.ChangeAlpha(item.Value.GetComponent<UISprite>(), 0.0f, 1.0f, false);
            }
            else
            {
                ViewTools.ChangeAlpha(item.Value.GetComponent<UISprite>(), 1.0f, 0.0f, false);
            }
            if (bgEffDic.ContainsKey(item.Key))//设置特效激活状态
            {
                bgEffDic[item.Key].SetActive(item.Key == centerThemeDataInfo.type);
            }
        }
    }
    #endregion

    #region 语言表现层
    public void OnLanguageChange()
    {
    }
    public void OnLanguageChange(LanguageType languageType)
    {

    }
    #endregion
}
