/*
 * Popup offering a rewarded video for 100 stars. ViewOpen fills the title and the fixed "100"
 * label and listens for video results, and ViewClose stops listening. The video button shows an ad
 * when one is ready and sets isVideo; otherwise it requests one and shows a prompt. A Reward
 * result that arrives while isVideo is set triggers DoVideoReward, which waits one second in a
 * coroutine, broadcasts the star count plus 100 and closes the view.
 */
using System;
using KEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//提示所有皮肤信息界面
public class TipsUIViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    #region 属性
    public string GetName()
    {
        return ViewNames.TipsUI;
    }
    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    /// <summary>
    /// 是否看视频界面
    /// </summary>
    private bool isVideo;
    public GameObject Self
    {
        get { return m_gameObject; }
    }

    #region  控件引用
    private UILabel titleLabel;
    private UILabel numLabel;

    private GameObject videoBtn;
    private GameObject closeBtn;
    #endregion
    #endregion


    #region  视图方法
    GameDataModule GetGameDataModule
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = UnityEngine.Object.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UITipsUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);
        titleLabel = m_gameobjectDic["TitleLabel"].GetComponent<UILabel>();
        numLabel = m_gameobjectDic["NumLabel"].GetComponent<UILabel>();
        videoBtn = m_gameobjectDic["ViewVideo"];
        closeBtn = m_gameobjectDic["CloseButton"];
        UIEventListener.Get(videoBtn).onClick = OnClickVideoBtn;
        UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
        return m_gameObject;
    }

    public void ViewOpen()
    {
        titleLabel.text = LanguageManager.GetInfoByID(22);
        // Fixed to match the +100 added in YieldDoVideoReward; the two values must change
        // together.
        numLabel.text = 100.ToString();
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnVideoBack);
    }


    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnVideoBack);
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        // Registers for language refresh events, which OperateEvent forwards to the empty
        // OnLanguageChange.
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        // Events that arrive before ViewInit has created the view are ignored.
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                this.OnLanguageChange(languageType);
                break;
        }
    }

    void OnClickVideoBtn(GameObject obj)
    {
        if (MimoSdk.Instance.isReadyVideoAd())
        {
            // Set before the ad is shown so that only a result following this tap is rewarded.
            isVideo = true;
            MimoSdk.Instance.showVideoAD();
            UmengUtils.m_builder.SendMessageByID(GAEventType.theme_ViewVideo);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_videogold);
        }
        else
        {
            UnityEngine.Debug.Log("loading video ......");
            MimoSdk.Instance.loadVideoAd();
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
        }
    }
    void OnVideoBack(object v)
    {
        if (v == null || !isVideo)
        {
            return;
        }
        VideoCallBack callback = (VideoCallBack)v;
        // Only Reward pays out; other callbacks leave isVideo set.
        if (callback == VideoCallBack.Reward)
        {
            isVideo = false;
            DoVideoReward();
        }
    }

    void DoVideoReward()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.theme_ViewVideo_Succs);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_videogold_complete);
        // Runs the delayed reward on a KAsync coroutine, so the stars arrive one second after the
        // reward callback.
        KAsync.Start().Coroutine(YieldDoVideoReward());
    }
    IEnumerator YieldDoVideoReward()
    {
        yield return new WaitForSeconds(1f);
        // Sends the new total rather than an increment: when StarCount is 150, listeners of
        // CC_REFRESH_STARCOUNT receive 250.
        int _starCount = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).StarCount + 100;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_STARCOUNT, _starCount));
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }
    void OnClickCloseBtn(GameObject obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }
    #endregion
    #region 语言表现层
    public void OnLanguageChange(LanguageType languageType)
    {
    }
    #endregion
}
