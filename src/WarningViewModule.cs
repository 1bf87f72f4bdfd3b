/*
 * Provides one overlay window for several short-lived UI parts: pooled text and ladder tips, a
 * tutorial board, a fatigue panel and a loading cover. ViewInit must run first, since every cached
 * reference comes from the prefab by name. The tutorial board shows text on one of two boards,
 * holds back its continue button for a delay, and reports the click through a stored callback. The
 * fatigue panel subscribes to the video event when opened and unsubscribes when closed, with a
 * flag so it subscribes at most once. The loading cover hides itself after a four-second countdown
 * unless CancellLoadingView runs first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using System;
using KEngine;
using System.Linq;
using LocalModels.Bean;
using LocalModels.LocalModel;
using Data;

public class WarningViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private Transform Group_NormalTxtTips;

    private GameObject m_Board_1;
    private GameObject m_Board_2;

    private UILabel lbl_Tutorial_1;
    private UILabel lbl_Tutorial_2;
    private UIButton btn_TutorialStep;


    //------------------------Group_Fatigue-------------------------
    private GameObject Group_Fatigue;

    private GameObject Group_Fatigue_Full;
    private GameObject Group_Fatigue_NotFull;
    private GameObject Group_Fatigue_Empty;

    private UILabel lbl_FatigueTime;
    private UILabel lbl_FatigueTime_Empty;


    private UILabel lbl_Fatigue_Video;
    private UILabel lbl_Fatigue_Buy;

    private UIButton btn_closeFatigue;
    private UIButton btn_Fatigue_Video;
    private UIButton btn_Fatigue_Buy;

    //--------------------------Group_Loading-------------------
    private GameObject group_Loading;
    //------------------------------------------------------
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;
    /// <summary>
    /// TweenElement handles kept between calls, so each new tip is passed the one returned for the
    /// tip before it.
    /// </summary>
    private TweenElement te_NormalTxt;
    private TweenElement te_NormalTxt_Effect;

    /// <summary>
    /// Callback for the current tutorial step; each Ladder_TaskStep call replaces it.
    /// </summary>
    private Action<bool> ladder_TaskStep_CallBack;

    /// <summary>
    /// True while OnViewVideo is subscribed; it stops a second subscription and a removal with
    /// nothing subscribed.
    /// </summary>
    private bool isAddViewVideo;
    private bool isClickRespawn;
    private bool canViewVideo;

    #region ============================IZViewInterface 接口实现==============================
    /// <summary>
    /// 获取窗口名称
    /// </summary>
    /// <returns>窗口名称</returns>
    public string GetName()
    {
        return ViewNames.WarningViewModule;
    }


    /// <summary>
    /// 窗体销毁调用
    /// </summary>
    public void ViewDestory()
    {
    }

    /// <summary>
    /// 窗口初始化
    /// </summary>
    /// <returns>窗体对象</returns>
    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIWarningUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        Group_NormalTxtTips = m_gameobjectDic["Group_NormalTxtTips"].transform;

        Group_Fatigue = m_gameobjectDic["Group_Fatigue"];

        Group_Fatigue_Full = m_gameobjectDic["Group_Fatigue_Full"];
        Group_Fatigue_NotFull = m_gameobjectDic["Group_Fatigue_NotFull"];
        Group_Fatigue_Empty = m_gameobjectDic["Group_Fatigue_Empty"];

        lbl_FatigueTime = m_gameobjectDic["lbl_FatigueTime"].GetComponent<UILabel>();
        lbl_FatigueTime_Empty = m_gameobjectDic["lbl_FatigueTime_Empty"].GetComponent<UILabel>();

        lbl_Fatigue_Video = m_gameobjectDic["lbl_Fatigue_Video"].GetComponent<UILabel>();
        lbl_Fatigue_Buy = m_gameobjectDic["lbl_Fatigue_Buy"].GetComponent<UILabel>();

        btn_closeFatigue = m_gameobjectDic["btn_closeFatigue"].GetComponent<UIButton>();
        btn_closeFatigue.onClick.Add(new EventDelegate(this.OnClick_closeFatigue));
        btn_Fatigue_Video = m_gameobjectDic["btn_Fatigue_Video"].GetComponent<UIButton>();
        btn_Fatigue_Video.onClick.Add(new EventDelegate(this.OnClick_Fatigue_Video));
        btn_Fatigue_Buy = m_gameobjectDic["btn_Fatigue_Buy"].GetComponent<UIButton>();
        btn_Fatigue_Buy.onClick.Add(new EventDelegate(this.OnClick_Fatigue_Buy));

        m_Board_1 = m_gameobjectDic["m_Board_1"];
        m_Board_2 = m_gameobjectDic["m_Board_2"];

        lbl_Tutorial_1 = m_gameobjectDic["lbl_Tutorial_1"].GetComponent<UILabel>();
        lbl_Tutorial_2 = m_gameobjectDic["lbl_Tutorial_2"].GetComponent<UILabel>();


        btn_TutorialStep = m_gameobjectDic["btn_TutorialStep"].GetComponent<UIButton>();
        btn_TutorialStep.onClick.Add(new EventDelegate(this.OnClick_TaskStep));

        group_Loading = m_gameobjectDic["Group_Loading"];

        return m_gameobject;
    }

    public void TipsStartLadder(Ladder_Ladder mLadder, Vector3 mFrom, Vector3 mTo, string mFieldResources)
    {
        // The tip is taken from the effect pool under this window, with a 5-second lifetime.
        Transform tips = PoolManager.instance.poolEffect.DoSpawnNew(mFieldResources, m_gameobject.transform, 5f);
        tips.Find("pic_Ladder_Icon").GetComponent<UILabel>().text = mLadder.icon_lv;
        tips.Find("pic_Ladder_IconBG").GetComponent<UISprite>().spriteName = mLadder.icon;
        // ladderName holds a numeric language ID as text; a non-numeric value makes int.Parse
        // throw.
        tips.Find("lbl_LadderName").GetComponent<UILabel>().text = LanguageManager.GetInfoByID(int.Parse( mLadder.ladderName));
        TweenPosition tp = tips.GetComponent<TweenPosition>();
        // Turns the world-space endpoints into local tween endpoints. The tip is placed at mTo and
        // its local position read as "to", then placed at mFrom and read as "from", so it starts
        // at mFrom.
        tips.position = mTo;
        tp.to = tips.localPosition;
        tips.position = mFrom;
        tp.from = tips.localPosition;

        ViewTools.PlayTweenElement(null, tips, TweentriggerType._onRefresh);
    }

    //通用 多种警示信息提示 目前作用只用于背包道具使用处
    public Transform Tips_NormalTxt(string mInfo, bool mAutoClose = true)
    {
        Transform tips = null;
        // mAutoClose only picks the lifetime passed to the pool: 5 seconds when true, 0 when
        // false. The tip is returned so the caller can handle it.
        if (mAutoClose)
        {
            tips = PoolManager.instance.poolEffect.DoSpawnNew(CommonDefine.UIEffect_TxtTips, Group_NormalTxtTips, 5f);
        }
        else
        {
            tips = PoolManager.instance.poolEffect.DoSpawnNew(CommonDefine.UIEffect_TxtTips, Group_NormalTxtTips, 0f);
        }
        tips.Find("lbl_Txt").GetComponent<UILabel>().text = mInfo;
        // Passes the handle from the previous tip and keeps the one returned, for use on the next
        // call.
        te_NormalTxt = ViewTools.PlayTweenElement(te_NormalTxt, tips, TweentriggerType._onRefresh);
        return tips;
    }

    public Transform UIEffect_TxtTips_Effect1(string mInfo)
    {
        // Spawned with a lifetime of 0, like Tips_NormalTxt when auto-close is off.
        Transform tips = PoolManager.instance.poolEffect.DoSpawnNew(CommonDefine.UIEffect_TxtTips_Effect1, Group_NormalTxtTips, 0f);
        te_NormalTxt_Effect = ViewTools.PlayTweenElement(te_NormalTxt_Effect, tips, TweentriggerType._onRefresh);
        return tips;
    }

    //任务新手指引
    public void Ladder_TaskStep(string mField, int mBoard, float mCanClickDelay, Action<bool> callBack)
    {
        ladder_TaskStep_CallBack = callBack;

        // Only boards 1 and 2 are handled; any other value shows no board but still hides the
        // button and starts the delay.
        if (mBoard == 1)
        {
            m_Board_1.SetActive(true);
            lbl_Tutorial_1.text = mField;
        }
        else if (mBoard == 2)
        {
            m_Board_2.SetActive(true);
            lbl_Tutorial_2.text = mField;
        }
        // The button is hidden first and only shown again after mCanClickDelay seconds, so the
        // step cannot be dismissed before then.
        btn_TutorialStep.gameObject.SetActive(false);
        KEngine.KAsync.Start().WaitForSeconds(mCanClickDelay).Then(() =>
        {
            btn_TutorialStep.gameObject.SetActive(true);
        });
    }

    public void OnClick_TaskStep()
    {
        // The callback gets true before the boards are hidden. It is not cleared, but the button
        // stays hidden until the next Ladder_TaskStep call.
        if (ladder_TaskStep_CallBack != null)
        {
            ladder_TaskStep_CallBack(true);
        }

        btn_TutorialStep.gameObject.SetActive(false);
        m_Board_1.SetActive(false);
        m_Board_2.SetActive(false);
    }

    /// <summary>
    /// 窗口打开，先执行
    /// </summary>
    public void ViewOpen()
    {
    }

    /// <summary>
    /// 窗口关闭调用
    /// </summary>
    public void ViewClose()
    {
    }


    /// <summary>
    /// 事件注册
    /// </summary>
    /// <param name="eventSystem">事件管理器对象</param>
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    #endregion

    #region ============================ILanguage 接口方法==============================
    /// <summary>
    /// 语言改变时调用
    /// </summary>
    public void OnLanguageChange()
    {

    }

    /// <summary>
    /// 语言改变时调用
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {

    }

    #endregion

    #region ============================IZView 接口方法==============================

    /// <summary>
    /// 事件处理逻辑
    /// </summary>
    /// <param name="eventObject">事件分发数据</param>
    public void OperateEvent(ZEventData eventObject)
    {
      
    }


    //体力相关

    public void DoOpenFatigue()
    {
        // Subscribes only once, however many times the panel is opened before it is closed.
        if (!isAddViewVideo)
        {
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }

        Group_Fatigue.SetActive(true);

        // All three states are hidden first, so exactly one of them shows below.
        Group_Fatigue_Full.SetActive(false);
        Group_Fatigue_NotFull.SetActive(false);
        Group_Fatigue_Empty.SetActive(false);

        // At or above the maximum shows Full, any other non-zero value shows NotFull, and zero
        // shows Empty after checking whether a video ad is ready.
        if (ModuleManager.GetGameDataModule().FatiguePoint >= GameDefine.MaxFatiguePoint)
        {
            Group_Fatigue_Full.SetActive(true);
        }
        else if (ModuleManager.GetGameDataModule().FatiguePoint != 0)
        {
            Group_Fatigue_NotFull.SetActive(true);
        }
        else
        {
            //体力为零时
            DeployVideoBtn();
            Group_Fatigue_Empty.SetActive(true);
        }
    }

    private void DeployVideoBtn()
    {
        // Stores whether the SDK reports a video ad ready.
        canViewVideo = MimoSdk.Instance.isReadyVideoAd();
    }

    private void OnViewVideo(object mValue)
    {
        // Ignores events without a payload.
        if (mValue == null)
        {
            return;
        }
        // Only the Close result grants the reward; other VideoCallBack values are ignored.
        if ((VideoCallBack)mValue == VideoCallBack.Close)
        {
            this.DoVideoReward();
        }
    }

    private void DoVideoReward()
    {
        // Applies the video-reward amount of fatigue points through ViewTools.DoConsumption, then
        // closes the panel, which also unsubscribes.
        ViewTools.DoConsumption(GameDefine.FatiguePoint_VideoReward, CurrencyType.fatiguePoint);

        OnClick_closeFatigue();
    }

    private void OnClick_closeFatigue()
    {
        if (isAddViewVideo)
        {
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
        Group_Fatigue.SetActive(false);
    }

    private void OnClick_Fatigue_Video()
    {
        // If ShowConnectTips returns true, nothing else happens.
        if (ViewTools.ShowConnectTips())
        {
            return;
        }
        if (MimoSdk.Instance.isReadyVideoAd())
        {
            // Stops the RESPAWN_TIME coroutine before the ad is shown.
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
            MimoSdk.Instance.showVideoAD();
        }
    }

    private void OnClick_Fatigue_Buy()
    {
        ModuleManager.GetShopDataModule().BuyItem(51);
    }

    #endregion


    /// <summary>
    /// 适配
    /// </summary>
    public void OnLoadingView()
    {
        // Does nothing if the prefab had no Group_Loading. Any running countdown is removed first,
        // so a repeated call restarts the four-second timeout instead of running two.
        if (group_Loading != null)
        {
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.OnLoadingView);
            m_LoadingTime = 4;
            group_Loading.gameObject.SetActive(true);
            ZCoroutineController.CoroutineInit(ZCoroutineType.OnLoadingView, YieldCancellLoadingView());
        }
    }

    /// <summary>
    /// Seconds left before the loading cover hides itself; set by OnLoadingView and counted down by
    /// the coroutine.
    /// </summary>
    int m_LoadingTime;
    IEnumerator YieldCancellLoadingView()
    {
        
        // Starting at 4, this waits one second per loop, so the prompt with text ID 1190 appears
        // about four seconds after OnLoadingView.
        while (m_LoadingTime > 0)
        {
            m_LoadingTime--;
            yield return new WaitForSeconds(1);
        }
        ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1190));
        CancellLoadingView();

    }
    /// <summary>
    /// Called by the coroutine when the countdown ends, or by other code earlier. Removing the
    /// coroutine stops a pending timeout, so the prompt never shows.
    /// </summary>
    public void CancellLoadingView()
    {
        if (group_Loading != null)
        {
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.OnLoadingView);
            group_Loading.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// World position of the group that holds the text tips.
    /// </summary>
    public Vector3 GetNormalTxtPos()
    {
        return Group_NormalTxtTips.transform.position;
    }
}
