/*
 * Popup that offers a prop for watching a video ad. Show opens the view, fills it through
 * RefreshMenu and stores the callback. ViewOpen registers the video-result listener and sends a
 * pause event; ViewClose undoes both. The video button plays an ad if one is ready, or else shows
 * a prompt and asks for an ad to load. A Reward result grants the prop and swaps to btn_Full,
 * which closes the view with callBack(true); the close button closes it with callBack(false).
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 视频奖励界面.
/// </summary>
public class CustomspassVideoViewModule : IZViewInterface, ILanguage, ZEventExecute
{

    /// <summary>
    /// OpenView runs first, so ViewOpen has already reset the buttons when RefreshMenu fills the
    /// texts; callBack is replaced on every Show.
    /// </summary>
    public static void Show(string title, string desc, string spriteName, int goldNum = 0, System.Action<bool> callBack = null, PropsDataModule.PropType PType = PropsDataModule.PropType.NONE)
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI_Video);
        CustomspassVideoViewModule _instance = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<CustomspassVideoViewModule>(ViewNames.CustomspassUI_Video);
        _instance.RefreshMenu(title, desc, spriteName, goldNum, PType);
        _instance.callBack = callBack;
    }

    public string GetName()
    {
        return ViewNames.CustomspassUI_Video;
    }



    #region 参数.  
    public GameObject UIRoot;
    private Dictionary<string, GameObject> UIObjDic;
    public GameObject closeBtn;                 // 关闭.
    public UILabel title;                       // 标题.
    public UILabel desLabel;                    // 描述.
    public UISprite icon;                       // 图片.
    public UILabel addStarLabel;                // 视频获得价格.

    public GameObject videoBtn;                 // 视频.
    public GameObject btn_Full;
    public UILabel lbl_tool_num;
    #endregion

    #region 更新界面所用到的参数.
    /// <summary>
    /// True while an ad started from this view is pending; it blocks repeat taps on the video
    /// button.
    /// </summary>
    bool isViewVideo;
    /// <summary>
    /// 花费糖果.
    /// </summary>
    public int needGold;
    /// <summary>
    /// Numeric enum value of PType as text, sent with the video analytics event.
    /// </summary>
    public string umeng;                        // 友盟.
    public PropsDataModule.PropType PType;
    public System.Action<bool> callBack;
    #endregion


    #region Init
    public GameObject ViewInit()
    {

        UIRoot = MonoBehaviour.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UICustomspassUI_VideoView"));
        UIObjDic = ViewTools.collectAllGameObjects(UIRoot);

        closeBtn = UIObjDic["btn_Close"];
        title = UIObjDic["Title"].GetComponent<UILabel>();
        desLabel = UIObjDic["lbl_desc"].GetComponent<UILabel>();
        icon = UIObjDic["icon_1"].GetComponent<UISprite>();
        addStarLabel = UIObjDic["lbl_NumLabel_Money"].GetComponent<UILabel>();
        videoBtn = UIObjDic["btn_BuyB"];
        btn_Full = UIObjDic["btn_Full"];

        // btn_Full stays hidden until a reward arrives, so it is the success path; both buttons
        // close the view before calling back.
        UIEventListener.Get(videoBtn.gameObject).onClick = this.OnClickvideoBtn;
        UIEventListener.Get(btn_Full.gameObject).onClick = (GameObject obj) =>
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
            if (callBack != null) { callBack(true); }
        };
        UIEventListener.Get(closeBtn.gameObject).onClick = (GameObject obj) =>
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
            if (callBack != null) { callBack(false); }
        };
        lbl_tool_num = UIObjDic["lbl_tool_num"].GetComponent<UILabel>();
        return this.UIRoot;
    }
    #endregion

    #region ViewOpen
    public void ViewOpen()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);
        // The label is fixed at "+500" and does not use goldNum or needGold.
        addStarLabel.text = "+" + 500;
        // Paired with the false event in ViewClose, so the player stays paused exactly while this
        // popup is open.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, true);

        btn_Full.SetActive(false);
        videoBtn.SetActive(true);
    }
    #endregion

    #region ViewClose
    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Box);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, false);
    }
    #endregion



    /// <summary>
    /// 刷新菜单.
    /// </summary>
    public void RefreshMenu(string title, string desc, string spriteName, int goldNum, PropsDataModule.PropType PType)
    {
        this.title.text = title;
        this.desLabel.text = desc;
        this.icon.spriteName = spriteName;
        // Resizes the icon to the sprite's own atlas size, so sprites of different sizes are not
        // stretched.
        int width = icon.GetAtlasSprite().width;
        int height = icon.GetAtlasSprite().height;
        icon.width = width;
        icon.height = height;
        needGold = goldNum;
        umeng = ((int)PType).ToString();
        this.PType = PType;
        // Shows the per-video amount; for example, a value of 3 reads "x3". DoReward grants the
        // same value.
        lbl_tool_num.text = "x" + ViewTools.GetAddPropOnVideo(PType);
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }


    /// <summary>
    /// 点击视频.
    /// </summary>
    void OnClickvideoBtn(GameObject obj)
    {
        // Ignored while an ad is pending. If no ad is ready, the flag stays false so the player
        // can tap again after the load request.
        if (isViewVideo) { return; }
        // 视频才有可能出现不加钱.
        if (MimoSdk.Instance.isReadyVideoAd())
        {
            isViewVideo = true;
            UmengUtils.m_builder.SendMessageByID(GAEventType.VIDEO_TOOLS, umeng);

            MimoSdk.Instance.showVideoAD();
        }
        else
        {
            // 提示.
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
            MimoSdk.Instance.loadVideoAd();
        }
    }

    /// <summary>
    /// 观看视频回调.
    /// </summary>
    void OnViewVideo_Box(object mValue)
    {
        if (mValue == null) { return; }
        VideoCallBack result = (VideoCallBack)mValue;
        if (result == VideoCallBack.Reward) { DoReward(); }
        // Cleared for every non-null result, so the button works again after a reward or any other
        // outcome.
        isViewVideo = false;
    }

    /// <summary>
    /// 领取奖励.
    /// </summary>
    void DoReward()
    {
        // Passes the same per-video amount shown in lbl_tool_num for this prop type, then switches
        // the popup to its success state.
        PropsDataModule.GetInstance.SetPropCount(PType, ViewTools.GetAddPropOnVideo(PType));

        ShowOk();
    }

    void ShowOk()
    {
        // Success state: the text is replaced, and only btn_Full remains, which closes the view
        // with callBack(true).
        desLabel.text = LanguageManager.GetInfoByID(1244);
        btn_Full.SetActive(true);
        videoBtn.SetActive(false);
    }

    public void ViewDestory()
    {

    }
}
