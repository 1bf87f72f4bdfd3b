/*
 * Runs the respawn dialog that appears when a run ends. A seven-second countdown closes the dialog
 * and ends the game unless the player revives first, either by watching a rewarded video, paying
 * diamonds, or taking the free skill option. ViewInit builds the UI once and keeps the star and
 * diamond counters live through events. ViewOpen resets per-showing state and starts the
 * countdown, and the public Deploy methods then choose which revive buttons appear. Every revive
 * path ends in DoRespawn, which is latched so only the first request takes effect; ViewClose
 * removes the listeners that ViewOpen added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RespawnViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    /// <summary>
    /// Root instance of the prefab; its UIPanel depth and child TweenScale components are read
    /// later.
    /// </summary>
    private GameObject m_gameobject;
    /// <summary>
    /// Child objects keyed by name; each indexer lookup in ViewInit throws KeyNotFoundException if
    /// the prefab lacks that name.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;
    private UISprite pic_Respawn;
    private UILabel lbl_TryAgain;
    private UILabel lbl_Score;
    private UILabel lbl_Hint;
    private UILabel lbl_Stat;

    private TweenPosition m_ZheDang;//记分牌
    //  按钮区
    private GameObject group_Video;
    private UIButton group_Gold;
    private UIButton group_Skill;
    private UILabel lbl_Gold;
    private UISprite sprite_icon_gold;
    private UISprite star_NotGold;
    private UILabel lbl_NotGold;
    private UILabel lbl_Above;

    //显示状态
    private const int is_ShowVideo = 1;               //显示视频提示
    /// <summary>
    /// Values written to is_SwitchShow by DeployVideo and DeployGold; ViewOpen resets it to 0.
    /// </summary>
    private const int is_ShowGold = 2;                //显示金币提示
    private int is_SwitchShow;                        //显示提示Flag

    //金币respawn
    private int respawnCost;                          //复活一次需要的金币
    //跳过动画
    TweenScale tweenScaleSkip;

    private UISprite timeSprite;
    private UISprite timeSprite1;
    private UILabel lbl_RespawnTime;

    //全局
    private UILabel starNum;
    private UILabel diamonNum;

    private TweenElement te_Time;

    private UIButton btn_BG;

    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    public GameState GetGameState
    {
        get
        {
            return ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME);
        }
    }

    public void ViewDestory()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_diamond, Refresh_diamond);
    }

    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIRespawnUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        pic_Respawn = m_gameobjectDic["Pic_Respawn"].GetComponent<UISprite>();
        lbl_TryAgain = m_gameobjectDic["lbl_TryAgain"].GetComponent<UILabel>();
        lbl_Score = m_gameobjectDic["lbl_Score"].GetComponent<UILabel>();
        lbl_Hint = m_gameobjectDic["lbl_Hint"].GetComponent<UILabel>();
        lbl_Stat = m_gameobjectDic["lbl_Stat"].GetComponent<UILabel>();

        timeSprite = m_gameobjectDic["timeSprite"].GetComponent<UISprite>();
        timeSprite1 = m_gameobjectDic["timeSprite1"].GetComponent<UISprite>();

        starNum = m_gameobjectDic["starNum"].GetComponent<UILabel>();

        diamonNum = m_gameobjectDic["DiamondNum"].GetComponent<UILabel>();

        btn_BG = m_gameobjectDic["BG"].GetComponent<UIButton>();
        btn_BG.onClick.Add(new EventDelegate(OnClick_BG));

        // The scoreboard tween sits on the same object as pic_Respawn; ViewOpen rewinds it on each
        // showing.
        m_ZheDang = m_gameobjectDic["Pic_Respawn"].GetComponent<TweenPosition>();

        ViewTools.subscribeButtonEvent(m_gameobjectDic["Btn_AD"], new EventDelegate(OnClick_Respawn));
        ViewTools.subscribeButtonEvent(m_gameobjectDic["Btn_Skip"], new EventDelegate(OnClick_Skip));

        group_Skill = m_gameobjectDic["Btn_Skill"].GetComponent<UIButton>();
        group_Skill.onClick.Add(new EventDelegate(OnClick_SkillRespawn));

        group_Video = m_gameobjectDic["Btn_AD"];
        group_Gold = m_gameobjectDic["Btn_Gold"].GetComponent<UIButton>();
        group_Gold.onClick.Add(new EventDelegate(OnClick_Gold));
        lbl_Gold = m_gameobjectDic["lbl_Gold"].GetComponent<UILabel>();
        lbl_NotGold = m_gameobjectDic["lbl_NotGold"].GetComponent<UILabel>();

        tweenScaleSkip = m_gameobjectDic["Btn_Skip"].GetComponent<TweenScale>();

        lbl_Above = m_gameobjectDic["lbl_Above"].GetComponent<UILabel>();
        lbl_RespawnTime = m_gameobjectDic["lbl_RespawnTime"].GetComponent<UILabel>();
        sprite_icon_gold = m_gameobjectDic["sprite_icon_Gold"].GetComponent<UISprite>();
        star_NotGold = m_gameobjectDic["star_NotGold"].GetComponent<UISprite>();

        // Subscribe first, then push the current value once, so the counter is correct before any
        // event fires.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
        OnRefreshStar(ModuleManager.GetGameDataModule().StarCount);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, Refresh_diamond);
        Refresh_diamond(ModuleManager.GetGameDataModule().GetDiamond());

        return m_gameobject;
    }

    IEnumerator WaitOnOpen()
    {

        TweenScale[] _tweeners = m_gameobject.GetComponentsInChildren<TweenScale>();
        for (int i = 0; i < _tweeners.Length; i++)
        {
            _tweeners[i].ResetToBeginning();
            _tweeners[i].PlayForward();
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Seconds left in the countdown, shared by the countdown coroutine and the click handlers.
    /// Clicks are ignored once it drops below 0.1, and it is also 0 before the first countdown
    /// starts.
    /// </summary>
    float _waitTime;
    /// <summary>
    /// Counts down from 7 by each frame's deltaTime. The label shows the truncated integer (6.4
    /// shows "6") and both rings fill by remaining/7 (3.5 s gives 0.5). Reaching zero ends the run
    /// through DoSkip.
    /// </summary>
    IEnumerator YieldShowRespawn()
    {
        _waitTime = 7f;
        while (_waitTime > 0)
        {
            _waitTime -= Time.deltaTime;
            lbl_RespawnTime.text = ((int)_waitTime).ToString();
            timeSprite.fillAmount = _waitTime / 7;
            timeSprite1.fillAmount = _waitTime / 7;
            yield return new WaitForEndOfFrame();
        }
        DoSkip();
    }

    void DoSkip()
    {
        // The countdown is removed first so it cannot tick again after the view closes.
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.RESPAWN);
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.DoOver();
    }

    void DoRespawn()
    {
        // Latch so the video, gold and skill paths cannot each start a revive. It is cleared only
        // in ViewOpen and on resume in On_ApplicationPause.
        if (isClickRespawn)
        {
            return;
        }
        isClickRespawn = true;
        // Stops the countdown at once, because otherwise it could expire during the 10-frame wait
        // below and call DoSkip.
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);

        // Staged over frames: the controller is torn down after 5 frames, and 5 frames later the
        // views are swapped and play resumes, with GameController.DoRespawn called last.
        KAsync.Start().WaitForFrames(5).Then(() =>
        {
            ModuleManager.GetGameController.RespawnDestroyController();
        }).WaitForFrames(5).Then(() =>
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRespawn, null);
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.RESPAWN);
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.REPORT_VIEW);
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).SetActiveLogo(false);
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERASIZETYPE, CameraSizeType.START));
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshMainViewUI, false);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShowProp, true);
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.DoRespawn();
        });
    }

    private void DeployVideoBtn()
    {
        bool isVideoOk = MimoSdk.Instance.isReadyVideoAd();//视频是否准备好了

        bool IsEnough1 = GetGameDataModule().AllCount >= 15;

    }

    /// <summary>
    /// True while a video ad is showing, so the revive button ignores repeat taps; cleared by any
    /// non-null video result.
    /// </summary>
    bool isPlayingVideo = false;
    /// <summary>
    /// Only a Reward result revives; any other non-null result just clears isPlayingVideo. The
    /// analytics bucket uses cur/his: with his 100, cur 80 gives 0.8 (the first event), cur 120
    /// gives the second, and cur 50 or cur equal to his sends neither.
    /// </summary>
    private void OnViewVideo(object mValue)
    {
        if (mValue == null)
        {
            return;
        }

        isPlayingVideo = false;

        VideoCallBack result = (VideoCallBack)mValue;
        if (result == VideoCallBack.Reward)
        {

            UmengUtils.m_builder.SendMessageByID(GAEventType.VIEWRESPAWNADS);
            //如果分数通过率大于0.7少于1.0
            int his = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
            int cur = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
            if (cur / (float)his >= 0.7f && cur / (float)his < 1.0f)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoOK2);
            }
            else if (cur > his)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoOK);
            }


            // The revive is started before the next ad is requested and before the video revive is
            // recorded.
            DoVideoReward();

            UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_VIDEO);
            MimoSdk.Instance.loadVideoAd();//重新加载视频
            GetGameDataModule().isRespawnVideo = true;
            // ViewOpen decides the video button's visibility from
            // GameDataModule.IsCanVideoRespawn().
            GameDataModule.VideoRespawnOnce();
        }
    }

    /// <summary>
    /// 视频奖励结束后调用该函数
    /// </summary>
    private void DoVideoReward()
    {
        DoRespawn();
    }
    /// <summary>
    /// Tracks whether the pause and video listeners are registered, so opening twice without a
    /// close does not subscribe twice.
    /// </summary>
    bool isAddViewVideo = false;
    bool isClickRespawn;
    /// <summary>
    /// Resets the latches, registers listeners, starts the intro tween and the countdown, then lays
    /// out the score area and buttons.
    /// </summary>
    public void ViewOpen()
    {
        isPlayingVideo = false;
        if (lbl_NotGold != null)
        {
            lbl_NotGold.gameObject.SetActive(false);
        }

        isClickRespawn = false;
        is_SwitchShow = 0;
        if (!isAddViewVideo)
        {
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ApplicationPause, On_ApplicationPause);
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_OnOpenRespawnView, null);
        // Two separate coroutines: the intro replays every child TweenScale, and the countdown
        // keys on RESPAWN_TIME so other methods can cancel it.
        ZCoroutineController.CoroutineInit(ZCoroutineType.RESPAWN, WaitOnOpen());
        ZCoroutineController.CoroutineInit(ZCoroutineType.RESPAWN_TIME, YieldShowRespawn());
        te_Time = ViewTools.PlayTweenElement(te_Time, lbl_RespawnTime.transform, TweentriggerType._onRefresh);
        lbl_TryAgain.text = LanguageManager.GetInfoByID(28);
        m_ZheDang.ResetToBeginning(false);
        lbl_Score.text = "" + (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
        int his = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int cur = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
        //如果分数通过率大于0.7少于1.0
        if (cur / (float)his >= 0.7f && cur / (float)his < 1.0f)
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);
            lbl_Hint.text = LanguageManager.GetInfoByID(1033);
            lbl_Stat.text = (his - cur).ToString();
        }
        else if (cur > his)
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);
            lbl_Stat.text = "";
        }
        else
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);
        }
        // Gold and skill buttons stay hidden until DeployGold or DeploySkill enables them.
        group_Gold.gameObject.SetActive(false);
        group_Skill.gameObject.SetActive(false);
        lbl_NotGold.GetComponent<TweenAlpha>().ResetToBeginning(false);
        // Alpha is forced to 0 so the not-enough-diamonds notice starts invisible.
        lbl_NotGold.color = new Color(lbl_NotGold.color.r, lbl_NotGold.color.g, lbl_NotGold.color.b, 0);
        if (tweenScaleSkip != null)
        {
            tweenScaleSkip.ResetToBeginning(false);
            tweenScaleSkip.Play(true);
        }
        group_Video.SetActive(GameDataModule.IsCanVideoRespawn());
        // With the video button shown, the gold button sits at x = -120 beside it; otherwise it is
        // centred at 0.
        float videoPosX = GameDataModule.IsCanVideoRespawn() ? -120 : 0;
        group_Gold.transform.localPosition = new Vector3(videoPosX, group_Gold.transform.localPosition.y, group_Gold.transform.localPosition.z);

        // Deferred by one frame; passes this panel's depth plus one (10 gives 11) to the play
        // view.
        KAsync.Start().WaitForFrames(1).Then(() =>
        {
            ///<summary>
            ///用于排行榜头像层级控制
            ///</summary>
            int curentDepth = m_gameobject.GetComponent<UIPanel>().depth + 1;
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).SetLadderInfoDepth(curentDepth);
        });

        // Final say on the score label, overriding the branches above: it is shown only in
        // Infinite matches.
        lbl_Score.gameObject.SetActive(ModuleManager.GetGameController.m_mathchType == MatchType.Infinite);
        
    }

    /// <summary>
    /// The payload is unboxed as int; a non-int payload throws InvalidCastException.
    /// </summary>
    void OnRefreshStar(object mValue)
    {
        starNum.text = ((int)mValue).ToString();
    }

    void Refresh_diamond(object mValue)
    {
        diamonNum.text = ((int)mValue).ToString();
    }

    /// <summary>
    /// Removes only the pause and video listeners; the star and diamond listeners remain until
    /// ViewDestory.
    /// </summary>
    public void ViewClose()
    {
        if (isAddViewVideo)
        {
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_ApplicationPause, On_ApplicationPause);
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }

        ZAudioManager.Instantiate().StopSound();
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
    }

    #region Logic Function

    //跳过按钮点击事件
    void OnClick_Skip()
    {
        DoSkip();
    }

    /// <summary>
    /// Records the video offer for analytics, using the same cur/his bands as ViewOpen; it does not
    /// change button visibility, which ViewOpen already set.
    /// </summary>
    public void DeployVideo()
    {
        is_SwitchShow = is_ShowVideo;
        int his = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int cur = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
        //如果分数通过率大于0.7少于1.0
        if (cur / (float)his >= 0.7f && cur / (float)his < 1.0f)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoUI2);
        }
        else if (cur > his)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoUI);
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.SHOWRESPAWN);
    }

    /// <summary>
    /// Shows the free skill revive in place of the video button.
    /// </summary>
    public void DeploySkill()
    {
        group_Skill.gameObject.SetActive(true);
        group_Video.SetActive(false);
    }

    public void DeployVideoAndGold(int mRespawnTimes)
    {
        DeployVideo();
        DeployGold(mRespawnTimes);
    }

    /// <summary>
    /// Shows the gold button and prices it. It raises the controller's isShowViewGold flag when the
    /// current diamonds are below the price.
    /// </summary>
    public void DeployGold(int mRespawnTimes)
    {
        is_SwitchShow = is_ShowGold;
        int his = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int cur = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;
        //如果分数通过率大于0.7少于1.0
        if (cur / (float)his >= 0.7f && cur / (float)his < 1.0f)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.jinbiUI2);
        }
        else if (cur > his)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.jinbiUI);
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.tanchujinbi);

        group_Gold.gameObject.SetActive(true);

        // Fewer than one prior revive resets the price to 5; otherwise it adds 5 to the last
        // price.
        if (mRespawnTimes < 1)
        {
            respawnCost = 5;
        }
        else
        {
            respawnCost += 5;
        }
        lbl_Gold.text = string.Format("-{0}", respawnCost);

        // Both the price icon and the not-enough icon use the diamond sprite.
        sprite_icon_gold.spriteName = "jineng_zuanshi";
        star_NotGold.spriteName = "jineng_zuanshi";

        if (GetGameDataModule().GetDiamond() < respawnCost)
        {
            GetGameState.GetGameController.isShowViewGold = true;
        }
    }

    /// <summary>
    /// 金币复活
    /// </summary>
    void OnClick_Gold()
    {
        // Ignored after a revive has started or when under 0.1 s remain, so it cannot overlap the
        // automatic skip.
        if (isClickRespawn || _waitTime < 0.1f)
        {
            return;
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.dianjijinbi);
        GetGameState.GetGameController.isShowViewGold = true;

        // Charges respawnCost diamonds as a negative amount. On success it revives. On failure it
        // shows the notice, fades and moves it, hides it when the fade ends, and plays the fail
        // sound while the countdown keeps running.
        ViewTools.DoConsumption(-1 * respawnCost, CurrencyType.Diamonds, (bool suss) =>
          {
              if (suss)
              {
                  UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_Diamond, respawnCost.ToString());
                  DoRespawn();
              }
              else
              {
                  lbl_NotGold.gameObject.SetActive(true);
                  ExtendTools.TweenAlphaPlay(lbl_NotGold.transform, true, new EventDelegate(() => { lbl_NotGold.gameObject.SetActive(false); }), true);
                  ExtendTools.TweenPosPlay(lbl_NotGold.transform, true, null, true);
                  ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/unLockFail");
              }
          });
    }
    void OnClick_BG()
    {
       
    }

    /// <summary>
    /// No time guard here; DoRespawn's latch still stops a second revive.
    /// </summary>
    void OnClick_SkillRespawn()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_Free);
        DoRespawn();
    }

    void OnClick_Respawn()
    {
        // Besides the shared guards, taps are ignored while a video is already playing.
        if (isClickRespawn || isPlayingVideo || _waitTime < 0.1f)
        {
            return;
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.dianjishipinfuhuo);
        // 检查联网情况
        if (ViewTools.ShowConnectTips())
        {
            return;
        }
        bool isVideoOk = MimoSdk.Instance.isReadyVideoAd();//视频是否准备好了
        // Set to the ad's readiness, so a failed attempt does not block later taps.
        isPlayingVideo = isVideoOk;
        if (isVideoOk)
        {
            // The countdown stops while the ad plays so the dialog cannot time out underneath it.
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
            MimoSdk.Instance.showVideoAD();
        }

        if (!isVideoOk)
        {
            // With no ad ready, a prompt is shown and a load is requested while the countdown
            // continues.
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(1002));
            MimoSdk.Instance.loadVideoAd();
        }
        return;
    }

    #endregion

    #region IZView Function

    #region 接口

    public string GetName()
    {
        return ViewNames.RESPAWN;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
    #endregion

    //执行事件
    public void OperateEvent(ZEventData eventObject)
    {
    }

    #endregion

    #region Language
    public void OnLanguageChange(LanguageType languageType)
    {

    } 
    #endregion

    #region pause


    /// <summary>
    /// 热点会调用这个回调暂停游戏
    /// </summary>
    /// <param name="mValue"></param>
    public void On_ApplicationPause(object mValue)
    {
        if (!(bool)mValue)
        {
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
            isClickRespawn = false;
            ZCoroutineController.CoroutineInit(ZCoroutineType.RESPAWN_TIME, YieldShowRespawn());
        }
    }
    #endregion

}
