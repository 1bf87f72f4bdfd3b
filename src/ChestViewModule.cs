/*
 * Runs a chest reward window: the chest drops in, the player taps one of two chest buttons to
 * reveal a reward, and can then watch a video ad for a further reward. ViewInit builds the window
 * and binds widgets by child name. DeployReward must set data_reward before any chest tap or video
 * reward, because both read it. ViewOpen registers the video-result listener once and resets the
 * chest; ViewClose removes that listener. videoTimes counts rewarded videos since the last open
 * and decides whether the first or the second reward fields of data_reward are used.
 */
using System.Collections;
using System.Collections.Generic;
using KEngine;
using LitJson;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// 宝箱.
/// </summary>
public class ChestViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    /// <summary>
    /// Key the view system uses to open, close and look up this window.
    /// </summary>
    public string GetName()
    {
        return ViewNames.Chest;
    }

    /// <summary>
    /// 已点击视频.
    /// </summary>
    bool alreadyViewVideo = false;
    /// <summary>
    /// 一次性领取.
    /// </summary>
    bool alreadyAward = false;

    /// <summary>
    /// True while OnViewVideo is registered with the dispatcher. It stops ViewOpen from adding the
    /// listener twice and ViewClose from removing one that was never added.
    /// </summary>
    bool isAddViewVideo = false;

    public void ViewDestory()
    {

    }
    /// <summary>
    /// 领取次数.
    /// </summary>
    int videoTimes = 0;
    /// <summary>
    /// Root of the instantiated window prefab.
    /// </summary>
    private GameObject m_gameobject;
    /// <summary>
    /// Child-name lookup built from the prefab; every name read in ViewInit must exist there, or
    /// the dictionary indexer throws.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;
    /// <summary>
    /// Reward config set by DeployReward. rewardType and rewardValue are the first reward;
    /// rewardType2 and rewardValue2 are the one granted after a video.
    /// </summary>
    LocalModels.Bean.Chest_Reward data_reward = null;
    /// <summary>
    /// 物品.
    /// </summary>
    UILabel lbl_Award;
    UISprite pic_Award;
    UIButton btn_Yes;
    UIButton btn_Close;

    GameObject Group_Btn;
    GameObject Group_RoleView;
    GameObject Group_Role;
    GameObject Group_Item;

    GameObject Group_First;
    GameObject Group_Second;
    GameObject Effect_Chest;
    Transform group_Target;
    /// <summary>
    /// Skin model taken from the skin pool for a Skin reward. It is kept so the next skin reveal
    /// can return it to the pool before spawning another.
    /// </summary>
    Transform role;

    Animator ani_Chest;

    /// <summary>
    /// Instantiates the prefab, caches widgets and groups by child name, and binds the buttons; the
    /// root is returned to the view system.
    /// </summary>
    public GameObject ViewInit()
    {

        m_gameobject = MonoBehaviour.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIChestUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        btn_Yes = m_gameobjectDic["btn_Yes"].GetComponent<UIButton>();
        btn_Yes.onClick.Add(new EventDelegate(OnClick_ViewVideo));
        lbl_Award = m_gameobjectDic["lbl_Award"].GetComponent<UILabel>();
        pic_Award = m_gameobjectDic["pic_Award"].GetComponent<UISprite>();

        btn_Close = m_gameobjectDic["btn_Close"].GetComponent<UIButton>();
        btn_Close.onClick.Add(new EventDelegate(OnClickClose));

        // Both chest buttons share one handler; the alreadyAward guard there lets only the first
        // tap after each reset count.
        m_gameobjectDic["btn_ChestFirst"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_RewarGold));
        m_gameobjectDic["btn_ChestSecond"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_RewarGold));
        m_gameobjectDic["btn_Yes"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickReward_Yes));
        m_gameobjectDic["btn_No"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickReward_No));

        ani_Chest = m_gameobjectDic["Group_Chest"].GetComponent<Animator>();
        Group_First = m_gameobjectDic["Group_First"];
        Group_Second = m_gameobjectDic["Group_Second"];
        Group_Role = m_gameobjectDic["Group_Role"];
        Group_RoleView = m_gameobjectDic["Group_RoleView"];
        Group_Item = m_gameobjectDic["Group_Item"];
        Group_Btn = m_gameobjectDic["Group_Btn"];
        Effect_Chest = m_gameobjectDic["Effect_Chest"];
        group_Target = m_gameobjectDic["group_Target"].transform;
        return m_gameobject;
    }

    public void ViewOpen()
    {
        // Cleared on every open, so the first chest tap after opening uses the first reward
        // fields.
        videoTimes = 0;
        if (!isAddViewVideo)
        {
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }

        //  第一次开启不能关闭
        btn_Close.gameObject.SetActive(ModulePrefs.GetBool("FirstChest", false));

        // Clears alreadyAward and replays the drop animation, so each opening starts with a closed
        // chest.
        CheckViewVideo();

        // Only the first chest group is visible at first; the reveal, role, item and button groups
        // stay hidden until a chest is tapped.
        Group_First.SetActive(true);
        Group_Second.SetActive(false);
        Group_Btn.SetActive(false);
        Group_RoleView.SetActive(false);
        Group_Role.SetActive(false);
        Group_Item.SetActive(false);
    }

    /// <summary>
    /// 检查视频并重置宝箱.
    /// </summary>
    void CheckViewVideo()
    {
        #region 视频
        // alreadyViewVideo is cleared only when an ad is ready; otherwise it keeps its previous
        // value.
        bool hasVideo = MimoSdk.Instance.isReadyVideoAd();
        if (hasVideo) { alreadyViewVideo = false; }
        #endregion
        alreadyAward = false;
        // Resets the tweens that OnClick_RewarGold plays on the chest, so a replayed drop starts
        // from the tweens' starting scale and alpha.
        ani_Chest.GetComponent<TweenScale>().ResetToBeginning();
        ani_Chest.GetComponent<TweenAlpha>().ResetToBeginning();
        ani_Chest.Play("Drop");
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/chest_sound", 1);
    }

    /// <summary>
    /// Handler for video results. mValue is a boxed VideoCallBack; null and any result other than
    /// Reward are ignored.
    /// </summary>
    void OnViewVideo(object mValue)
    {
        if (mValue == null) { return; }
        VideoCallBack callBack = (VideoCallBack)mValue;
        if (callBack == VideoCallBack.Reward) { DoVideoReward(); }
    }

    /// <summary>
    /// 视频奖励.
    /// </summary>
    void DoVideoReward()
    {
        // Incremented before the coroutine starts, so YieldDoVideoReward sees 1 for the first
        // rewarded video of this opening.
        videoTimes++;
        KAsync.Start().Coroutine(YieldDoVideoReward());
    }

    IEnumerator YieldDoVideoReward()
    {
        // First rewarded video: closes the view, switches to the second chest group and grants
        // rewardType/rewardValue. Any later video grants rewardType2/rewardValue2 instead.
        if (videoTimes == 1)
        {
            OnClickClose();
            Group_First.SetActive(false);
            Group_Second.SetActive(true);
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucichenggong);
            UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicichenggong);
            ViewTools.DoAward((AwardType)data_reward.rewardType, data_reward.rewardValue, 0);
        }
        else
        {
            OnClickClose();
            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucichenggong2);
            UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicichenggong2);
            ViewTools.DoAward((AwardType)data_reward.rewardType2, data_reward.rewardValue2, 0);
        }
        // After one second the FirstChest pref is set, so ViewOpen shows the close button on every
        // later opening; the chest is then reset through CheckViewVideo.
        yield return new WaitForSeconds(1.0f);
        ModulePrefs.SetBool("FirstChest", true);
        btn_Close.gameObject.SetActive(true);
        CheckViewVideo();
    }


    /// <summary>
    /// 观看视频.
    /// </summary>
    void DoViewVideo()
    {
        // Once set, alreadyViewVideo blocks further ad requests until CheckViewVideo clears it.
        if (alreadyViewVideo) { return; }

        #region 视频
        bool hasVideo = MimoSdk.Instance.isReadyVideoAd();
        if (hasVideo) { MimoSdk.Instance.showVideoAD(); }
        #endregion

        alreadyViewVideo = true;
    }

    /// <summary>
    /// Must be called before a chest tap or a video reward, since both dereference data_reward.
    /// </summary>
    public void DeployReward(Chest_Reward mReward)
    {
        data_reward = mReward;
    }


    public void ViewClose()
    {
        // Unregisters only if ViewOpen registered, keeping the flag and the dispatcher in step.
        if (isAddViewVideo)
        {
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {

    }

    /// <summary>
    /// Sends a first-time and an every-time analytics event, then goes down the same path as the
    /// video button.
    /// </summary>
    private void OnClickReward_Yes()
    {
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucilingqu);
        UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicilingqu);
        OnClick_ViewVideo();
    }

    private void OnClickReward_No()
    {
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucifangqi);
        UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicifangqi);
        OnClickClose();
    }

    /// <summary>
    /// Closing always calls the game controller's DoOver, whether reached from the No button, the
    /// close button or a video reward.
    /// </summary>
    private void OnClickClose()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.Chest);
        ModuleManager.GetGameController.DoOver();
    }
    private void OnClick_RewarGold()
    {
        AwardType tAwardType;
        int tAwardValue;
        // Only one reveal per reset; further taps return until CheckViewVideo clears the flag. The
        // close button is hidden during the reveal.
        if (alreadyAward) { return; }
        alreadyAward = true;
        btn_Close.gameObject.SetActive(false);
        // With no rewarded video yet, the first reward is shown; otherwise the second. For
        // example, after one rewarded video videoTimes is 1, so the next tap reveals rewardType2.
        if (videoTimes == 0)
        {
            tAwardType = (AwardType)data_reward.rewardType;
            tAwardValue = data_reward.rewardValue;

            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucidianji);
            UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicidianji);
        }
        else
        {
            tAwardType = (AwardType)data_reward.rewardType2;
            tAwardValue = data_reward.rewardValue2;

            UmengUtils.m_builder.SendFirstMessageByID(GAEventType.libaoshoucidianji2);
            UmengUtils.m_builder.SendMessageByID(GAEventType.libaozaicidianji2);
        }

        // Timed chain: the effect and "Open" animation start; after 0.5s the chest scales and
        // fades out and the reward appears; after another 0.5s the buttons show and the effect
        // hides. Both chest groups are hidden right after the chain is started.
        KAsync.Start().Then(() =>
        {
            Effect_Chest.SetActive(true);
            ani_Chest.Play("Open");
        }).WaitForSeconds(0.5f).Then(() =>
        {
            ExtendTools.TweenScalePlay(ani_Chest.transform, true, null, true);
            ExtendTools.TweenAlphaPlay(ani_Chest.transform, true, null, true);
            #region 皮肤IP
            if (tAwardType == AwardType.Skin)
            {
                // Any previously spawned skin goes back to the pool before a new one is spawned.
                if (role != null) { PoolManager.instance.poolSkin.Despwan(role, false); role = null; }

                // The reward value is used as the gift id to find the model name. The model is
                // parented to group_Target, scaled by 200 and turned 180 degrees around Y.
                role = PoolManager.instance.poolSkin.DoSpawn(ZEntity<LocalModels.LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance().GetElementById(tAwardValue).RoleModelName, tAwardValue);
                role.parent = group_Target;
                role.localPosition = Vector3.zero;
                role.localScale = new Vector3(200, 200, 200);
                role.localEulerAngles = new Vector3(0, 180, 0);

                Group_RoleView.SetActive(true);
                Group_Role.SetActive(true);
                ExtendTools.TweenScalePlay(Group_Role.transform, true, null, true);
            }
            #endregion
            #region 物品
            else
            {
                Group_Item.SetActive(true);
                ExtendTools.TweenScalePlay(Group_Item.transform, true, null, true);
                // Non-skin rewards show the icon for their type and a count label; for example, a
                // value of 50 reads "X 50".
                pic_Award.spriteName = ViewTools.AwardIcon(tAwardType);
                lbl_Award.text = string.Format("X {0}", tAwardValue);
            }
            #endregion
        }).WaitForSeconds(0.5f).Then(() =>
        {
            Group_Btn.SetActive(true);
            Effect_Chest.SetActive(false);
        });

        Group_First.SetActive(false);
        Group_Second.SetActive(false);
    }

    /// <summary>
    /// Requests the ad, subject to the alreadyViewVideo guard, and hides every reveal group so the
    /// chest is shown again.
    /// </summary>
    private void OnClick_ViewVideo()
    {
        DoViewVideo();
        Group_Btn.SetActive(false);
        Group_RoleView.SetActive(false);
        Group_Role.SetActive(false);
        Group_Item.SetActive(false);
    }
    public void OnLanguageChange()
    {

    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
