/*
 * Drives the honour ladder screen, which shows the player's tier, a countdown, and a ranked player
 * list split into promotion, stay and drop zones. ViewInit instantiates the prefab, caches widgets
 * by name, subscribes to three EventDispatcher events and fills the list and title at once from
 * the ladder data module. ViewOpen shows a pending result panel when the data module holds a
 * reward, then resets the scroll view and centres it on the local player's row that DeployList
 * recorded in centerClick. DeployList rebuilds pooled bar and player rows under the UIGrid,
 * reusing one cached render texture per chest id. ViewDestory removes the three EventDispatcher
 * listeners, and a language change redraws the title and the list.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using KEngine;
using System;
using UnityEngine;

// 荣誉阶梯 LadderUI
public class LadderViewModule : IZViewInterface,  ILanguage, ZEventExecute {

    /// <summary>
    /// ViewNames.LadderUI is the key ZViewSystemManager uses to close this view, as OnClick_Close
    /// does.
    /// </summary>
    public string GetName() {
        return ViewNames.LadderUI;
    }

    //最上面的 
    private UILabel lbl_Main_Ladder_IconLv;
	private UISprite pic_Main_Ladder_IconBG;
	private UISprite pic_Main_Ladder_Type;

	/// <summary>
	/// Result-panel rank icon and level for the current, up and down slots; ViewOpen fills the
	/// slots that match the outcome.
	/// </summary>
	private UISprite pic_Result_Rank_Rank_Icon; 
	private UILabel lbl_Result_Rank_Rank_Lvl;
	private UISprite pic_Result_Rank_Rank_Icon_up;
	private UILabel lbl_Result_Rank_Rank_Lvl_up;
	private UISprite pic_Result_Rank_Rank_Icon_down;
	private UILabel lbl_Result_Rank_Rank_Lvl_down;

	private UILabel lbl_Main_Ladder_Name;
	private UILabel lbl_Main_Ladder_Rank;
	private UILabel lbl_Main_Ladder_Time;

	//Bar的 
	private UITexture RankUI_Bar_Chest;
	//奖励的
	private GameObject Group_GetReward;
	private UISprite pic_Reward_LadderType;
	private UILabel lbl_Reward_Gold;
	private UILabel lbl_Reward_Diamond;
	private UITexture pic_Reward_Box;
	private UITexture pic_ResultReward_Box;

	private GameObject group_Result_Up;
	private GameObject group_Result_Stay;
	private GameObject group_Result_Down;

	/// <summary>
	/// Supreme-tier badges and star counts for the same three result slots, shown only when the
	/// element's IsHightLadder() is true.
	/// </summary>
	private GameObject group_Result_Surpreme_cur;
	private GameObject group_Result_Surpreme_up;
	private GameObject group_Result_Surpreme_down;
	private UILabel lbl_Result_Surpreme_cur;
	private UILabel lbl_Result_Surpreme_up;
	private UILabel lbl_Result_Surpreme_down;

	private GameObject group_Rank_current;
	private GameObject group_Rank_up;
	private GameObject group_Rank_down;

	/// <summary>
	/// Pooled rows spawned by DeployList, returned to the pool by ClearList before each rebuild.
	/// </summary>
	private List<Transform> listItems = new List<Transform>();
    /// <summary>
    /// Set by DeplyPlayer to the row whose player id is "-1"; ViewOpen centres the scroll view on
    /// it.
    /// </summary>
    private UICenterOnClick centerClick;
    private UIScrollView ScrollView;
    private UIPanel panelView;
    /// <summary>
    /// Chest id for the reward being shown, chosen in ViewOpen and read by OnClick_GetReward; zero
    /// means no chest.
    /// </summary>
    private int showBoxID;

	private UIGrid uiGrid;
	private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;

	/// <summary>
	/// Only the language-refresh event goes through ZEventManager; the ladder events use
	/// EventDispatcher in ViewInit.
	/// </summary>
	public void RegisterEvents(ZEventManager eventSystem) {
		eventSystem.EventRegister ((int)ZEventType.CC_REFRESH_LANGUAGE, this);
    }

    GameObject Rank_Title_Supreme;
    UILabel Rank_Title_Supreme_Num;
    GameObject group_Rank_Window_Chest;

	/// <summary>
	/// Caches one Camera_RenderTex per chest id, so the result panel and bar rows with the same
	/// chest share one render texture across opens.
	/// </summary>
	private Dictionary<int, Camera_RenderTex> box_renderTexDic = new Dictionary<int, Camera_RenderTex>();

	/// <summary>
	/// 销毁界面资源
    /// </summary>
	public void ViewDestory () {
        // Each removal passes the same method group that ViewInit added, so the matching listener
        // is taken off.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_Ladder_PerSecond, this.e_Ladder_PerSecond);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshLadderRanking, this.e_RefreshLadderRanking);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshLadderID, this.e_RefreshLadderID);
    }

	/// <summary>
	/// 界面初始化
    /// </summary>
	public GameObject ViewInit () {
		/// 加载prefab对象  
		m_gameobject = GameObject.Instantiate (LoadManager.Load<GameObject> ("Prefabs/UIWindow/UILadderUIView"));
		// Maps child names to GameObjects; every lookup below throws KeyNotFoundException if the
		// prefab lacks that name.
		m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        m_gameobjectDic["Rank_Btn_Close"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Close));

        lbl_Main_Ladder_IconLv = this.m_gameobjectDic["Rank_Title_Icon_Lv"].GetComponent<UILabel>();
        pic_Main_Ladder_IconBG = this.m_gameobjectDic["Rank_Title_Icon"].GetComponent<UISprite>();
        lbl_Main_Ladder_Name = this.m_gameobjectDic["Rank_Title_Text"].GetComponent<UILabel>();
        lbl_Main_Ladder_Time = this.m_gameobjectDic["Rank_Title_TimeText"].GetComponent<UILabel>();

        m_gameobjectDic["Rank_BtnReceive"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_GetReward));
        pic_Reward_LadderType = this.m_gameobjectDic["pic_Reward_LadderType"].GetComponent<UISprite>();
        lbl_Reward_Gold = this.m_gameobjectDic["Rank_Window_StarNum"].GetComponent<UILabel>();
        lbl_Reward_Diamond = this.m_gameobjectDic["Rank_Window_DiamondNum"].GetComponent<UILabel>();
        pic_Reward_Box = this.m_gameobjectDic["Rank_Window_ChestIcon"].GetComponent<UITexture>();
        // Both this field and pic_Reward_Box resolve to the same Rank_Window_ChestIcon texture.
        pic_ResultReward_Box = this.m_gameobjectDic["Rank_Window_ChestIcon"].GetComponent<UITexture>();

        ScrollView = this.m_gameobjectDic["UIScrollView"].GetComponent<UIScrollView>();
        panelView = this.m_gameobjectDic["UIScrollView"].GetComponent<UIPanel>();

        Rank_Title_Supreme = this.m_gameobjectDic["Rank_Title_Supreme"];
        Rank_Title_Supreme_Num = this.m_gameobjectDic["Rank_Title_Supreme_Num"].GetComponent<UILabel>();
        group_Rank_Window_Chest = this.m_gameobjectDic["Rank_Window_Chest"];

        Group_GetReward = this.m_gameobjectDic["Rank_Result"];
        group_Result_Up = this.m_gameobjectDic["Rank_Promotion"];
        group_Result_Stay = this.m_gameobjectDic["Rank_Grading"];
        group_Result_Down = this.m_gameobjectDic["Rank_Drop"];

        group_Rank_current = this.m_gameobjectDic["Rank_Rank"];
        group_Rank_up = this.m_gameobjectDic["Rank_Rank_up"];
        group_Rank_down = this.m_gameobjectDic["Rank_Rank_down"];

        uiGrid = this.m_gameobjectDic["UIGrid"].GetComponent<UIGrid>();

        // 监听每秒事件
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Ladder_PerSecond, this.e_Ladder_PerSecond);
        // 监听排行榜刷新事件
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderRanking, this.e_RefreshLadderRanking);
        // Called directly so the list shows the current data without waiting for an event; uiGrid
        // must already be assigned because DeployList spawns rows under it.
        e_RefreshLadderRanking(ModuleManager.GetLadderDataModule().listPlayer);
        // 监听当前ID刷新事件
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderID, this.e_RefreshLadderID);
        // Fills the title immediately; the title widgets and supreme fields used by
        // e_RefreshLadderID are assigned above, so this call must stay after them.
        e_RefreshLadderID(ModuleManager.GetLadderDataModule().LadderElement);



        // These result-panel widgets are assigned after the initial refreshes, which do not read
        // them.
        pic_Result_Rank_Rank_Icon = this.m_gameobjectDic["Rank_Rank_Icon"].GetComponent<UISprite>();
        lbl_Result_Rank_Rank_Lvl = this.m_gameobjectDic["Rank_Rank_Lvl"].GetComponent<UILabel>();
        pic_Result_Rank_Rank_Icon_up = this.m_gameobjectDic["Rank_Rank_Icon_up"].GetComponent<UISprite>();
        lbl_Result_Rank_Rank_Lvl_up = this.m_gameobjectDic["Rank_Rank_Lvl_up"].GetComponent<UILabel>();
        pic_Result_Rank_Rank_Icon_down = this.m_gameobjectDic["Rank_Rank_Icon_down"].GetComponent<UISprite>();
        lbl_Result_Rank_Rank_Lvl_down = this.m_gameobjectDic["Rank_Rank_Lvl_down"].GetComponent<UILabel>();


        group_Result_Surpreme_cur = this.m_gameobjectDic["Rank_Rank_Surpreme"];
        group_Result_Surpreme_up = this.m_gameobjectDic["Rank_Rank_Surpreme_up"];
        group_Result_Surpreme_down = this.m_gameobjectDic["Rank_Rank_Surpreme_down"];
        lbl_Result_Surpreme_cur = this.m_gameobjectDic["Rank_Rank_Surpreme_Num"].GetComponent<UILabel>();
        lbl_Result_Surpreme_up = this.m_gameobjectDic["Rank_Rank_Surpreme_Num_up"].GetComponent<UILabel>();
        lbl_Result_Surpreme_down = this.m_gameobjectDic["Rank_Rank_Surpreme_Num_down"].GetComponent<UILabel>();
        return m_gameobject;
    }

	/// <summary>
	/// 开启界面
    /// </summary>
    public void ViewOpen() {

        // A non-null reward means there is a ladder result to present; null shows the plain
        // ranking.
        Ladder_Reward mResult = ModuleManager.GetLadderDataModule().GetShowReward();

        if (mResult != null)
        {

            Group_GetReward.SetActive(true);

            pic_Reward_LadderType.spriteName = ViewTools.GetLadderTypeIcon((LadderReportType)ModuleManager.GetLadderDataModule().ShowRewardType);
            lbl_Reward_Gold.text = string.Format("×{0}", mResult.gold.ToString());
            lbl_Reward_Diamond.text = string.Format("×{0}", mResult.diamond.ToString());
            // Every result and rank group is reset first, with only the current slot on, so the
            // switch below enables just the groups for this outcome.
            group_Result_Up.SetActive(false);
            group_Result_Stay.SetActive(false);
            group_Result_Down.SetActive(false);
            group_Rank_current.SetActive(true);
            group_Rank_up.SetActive(false);
            group_Rank_down.SetActive(false);

            LadderDataElement rewardElement = ModuleManager.GetLadderDataModule().GetShowRewardElement();

            // 皇家
            group_Result_Surpreme_cur = this.m_gameobjectDic["Rank_Rank_Surpreme"];
            group_Result_Surpreme_up = this.m_gameobjectDic["Rank_Rank_Surpreme_up"];
            group_Result_Surpreme_down = this.m_gameobjectDic["Rank_Rank_Surpreme_down"];
            lbl_Result_Surpreme_cur = this.m_gameobjectDic["Rank_Rank_Surpreme_Num"].GetComponent<UILabel>();
            lbl_Result_Surpreme_up = this.m_gameobjectDic["Rank_Rank_Surpreme_Num_up"].GetComponent<UILabel>();
            lbl_Result_Surpreme_down = this.m_gameobjectDic["Rank_Rank_Surpreme_Num_down"].GetComponent<UILabel>();


            // Any ShowRewardType value outside Up, Stay and Down matches no case, so showBoxID
            // keeps whatever it held before.
            switch ((LadderReportType)ModuleManager.GetLadderDataModule().ShowRewardType)
            {
                case LadderReportType.Up:
                    // On Up, the up slot shows the module's LadderElement with LadderStar, and the
                    // current slot shows rewardElement with one star less; for example, LadderStar
                    // 5 gives up ×5 and current ×4.
                    showBoxID = ModuleManager.GetLadderDataModule().LadderElement.GetUpReward.chest;
                    group_Result_Up.SetActive(true);
                    group_Rank_up.SetActive(true);
                    // After 0.7 s the current slot is hidden, leaving only the up slot visible.
                    KAsync.Start().WaitForSeconds(0.7f).Then(delegate
                    {
                        group_Rank_current.SetActive(false);
                    });
                    pic_Result_Rank_Rank_Icon_up.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
                    lbl_Result_Rank_Rank_Lvl_up.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
                    group_Result_Surpreme_up.SetActive(ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
                    lbl_Result_Surpreme_up.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar);

                    if (rewardElement != null)
                    {
                        pic_Result_Rank_Rank_Icon.spriteName = rewardElement.LadderData.icon;
                        lbl_Result_Rank_Rank_Lvl.text = rewardElement.LadderData.icon_lv;
                        group_Result_Surpreme_cur.SetActive(rewardElement.IsHightLadder());
                        lbl_Result_Surpreme_cur.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar - 1);
                    }
                    // 升级音效
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/LeagueMatchshengji", 1);
                    break;

                case LadderReportType.Stay:

                    // On Stay, only the current slot is filled, using LadderElement and LadderStar
                    // unchanged.
                    showBoxID = ModuleManager.GetLadderDataModule().LadderElement.GetStayReward.chest;
                    group_Result_Stay.SetActive(true);
                    pic_Result_Rank_Rank_Icon.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
                    lbl_Result_Rank_Rank_Lvl.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
                    group_Result_Surpreme_cur.SetActive(ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
                    lbl_Result_Surpreme_cur.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar);
                    // 持平音效
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/LeagueMatchbaoji", 1);
                    break;

                case LadderReportType.Down:
                    // On Down, the current slot shows LadderElement with LadderStar and the down
                    // slot shows rewardElement with one star more; for example, LadderStar 5 gives
                    // current ×5 and down ×6.
                    showBoxID = ModuleManager.GetLadderDataModule().LadderElement.GetDownReward.chest;
                    group_Result_Down.SetActive(true);
                    group_Rank_down.SetActive(true);
                    pic_Result_Rank_Rank_Icon.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
                    lbl_Result_Rank_Rank_Lvl.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
                    group_Result_Surpreme_cur.SetActive(ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
                    lbl_Result_Surpreme_cur.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar);

                    if (rewardElement != null)
                    {
                        pic_Result_Rank_Rank_Icon_down.spriteName = rewardElement.LadderData.icon;
                        lbl_Result_Rank_Rank_Lvl_down.text = rewardElement.LadderData.icon_lv;
                        group_Result_Surpreme_down.SetActive(rewardElement.IsHightLadder());
                        lbl_Result_Surpreme_down.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar + 1);
                    }
                    // 降级音效
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/LeagueMatchjiangji", 1);

                    break;
            }

            // 宝箱
            group_Rank_Window_Chest.SetActive(showBoxID != 0);
            if (showBoxID != 0)
            {
                // 宝箱
                Box_Sheet1 record = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(showBoxID);
                // The render texture is created once per chest id and reused on later opens.
                if (!box_renderTexDic.ContainsKey(showBoxID))
                    box_renderTexDic[showBoxID] = Camera_RenderTex.LoadRenderTex(pic_ResultReward_Box.transform);
                ViewTools.ShowBox(pic_ResultReward_Box, pic_ResultReward_Box.transform, showBoxID, box_renderTexDic[showBoxID]);
            }

            // 统计
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ladder_complete);
        }
        else
        {
            Group_GetReward.SetActive(false);
            // 统计
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ladder);
        }

        // The panel is disabled and the scroll reset, then re-enabled two frames later, matching
        // the two frame waits DeployList uses before it asks the grid to reposition.
        panelView.enabled = false;
        ScrollView.ResetPosition();

        KAsync.Start().WaitForFrames(2).Then(delegate
        {
            panelView.enabled = true;
            // centerClick holds the local player's row from the last DeployList; if no row had id
            // "-1", it keeps its earlier value.
            centerClick.SelectMe();
        }).WaitForFrames(1).Then(delegate
        {
            panelView.enabled = true;
        });
        // Opening the screen clears the main-screen red point flag.
        ModuleManager.GetLadderDataModule().SetIsMainRedPoint(false);
    }

	/// <summary>
	/// 关闭界面
    /// </summary>
	public void ViewClose() {
    }

    public void OperateEvent(ZEventData eventObject) {
        // Events that arrive before ViewInit has built the prefab are ignored.
        if (m_gameobject == null)
			return;
		switch (eventObject.m_eventId) {
		case (int)ZEventType.CC_REFRESH_LANGUAGE:
			// The language event's payload is cast to LanguageType.
			LanguageType languageType = (LanguageType)(eventObject.m_eventObject);
			OnLanguageChange (languageType);
			break;
		}
    }

    /**
	 * 部署列表
	 * */
	private void DeployList(){
		// Old rows go back to the pool first so repeated refreshes do not stack rows. The layout
		// is: the up bar, the first UpNum players, the stay bar, the next StayNum players, the
		// drop bar, then the rest. For example, with UpNum 3, StayNum 5 and ten players all
		// scoring above zero, positions 1–3 are up, 4–8 stay and 9–10 drop.
		ClearList ();
		int UpNum = ModuleManager.GetLadderDataModule().LadderElement.LadderData.upgradingNum;
		int StayNum = ModuleManager.GetLadderDataModule().LadderElement.LadderData.staygradingNum;

        // Counts only the player rows actually spawned in the up and stay zones; the drop loop
        // starts from this count.
        int IndexPlayer = 0;

		List<LadderPlayer> list = ModuleManager.GetLadderDataModule ().listPlayer;

        // Bar_Up
        if (UpNum != 0)
        {
            Transform Bar_up = DoSpawn(CommonDefine.UIEffect_LadderUI_Bar, uiGrid.transform);
            DeployBar(Bar_up, LadderReportType.Up, ModuleManager.GetLadderDataModule().LadderElement.GetUpReward);
            listItems.Add(Bar_up);
        }

        // Player_Up
        for (int i = 0; i < UpNum; i++)
        {
            // Guards against a list shorter than UpNum and leaves out players whose score is zero.
            if (i < list.Count && list[i].m_Score > 0)
            {
                IndexPlayer++;
                Transform Player_up = DoSpawn(CommonDefine.UIEffect_LadderUI_Player, uiGrid.transform);
                DeplyPlayer(Player_up, list[i], i + 1);
                listItems.Add(Player_up);
            }
        }

        // Bar_Stay
        Transform Bar_stay = DoSpawn(CommonDefine.UIEffect_LadderUI_Bar, uiGrid.transform);
        DeployBar(Bar_stay, LadderReportType.Stay, ModuleManager.GetLadderDataModule().LadderElement.GetStayReward);
        listItems.Add(Bar_stay);

        // Player_Stay
        for (int i = UpNum; i < UpNum + StayNum; i++)
        {
            // The stay range runs from UpNum to UpNum+StayNum−1 and is clipped to the list length.
            if (i >= 0 && i < list.Count)
            {
                if (list[i].m_Score > 0)
                {
                    IndexPlayer++;
                    Transform Player_Stay = DoSpawn(CommonDefine.UIEffect_LadderUI_Player, uiGrid.transform);
                    DeplyPlayer(Player_Stay, list[i], i + 1);
                    listItems.Add(Player_Stay);
                }
            }
        }

        // Bar_Drop
        if (UpNum + StayNum != 15)
        {
            Transform Bar_drop = DoSpawn(CommonDefine.UIEffect_LadderUI_Bar, uiGrid.transform);
            DeployBar(Bar_drop, LadderReportType.Down, ModuleManager.GetLadderDataModule().LadderElement.GetDownReward);
            listItems.Add(Bar_drop);
        }

        // Player_Drop
        for (int i = IndexPlayer; i < list.Count; i++)
        {
            Transform Player_Drop = DoSpawn(CommonDefine.UIEffect_LadderUI_Player, uiGrid.transform);
            DeplyPlayer(Player_Drop, list[i], i + 1);
            listItems.Add(Player_Drop);
        }

        // The grid is hidden, reactivated next frame, and flagged to reposition the frame after,
        // so UIGrid lays out the newly spawned rows.
        uiGrid.gameObject.SetActive(false);
        KAsync.Start().WaitForFrames(1).Then(delegate
        {
            uiGrid.gameObject.SetActive(true);
        }).WaitForFrames(1).Then(delegate
        {
            uiGrid.repositionNow = true;
        });
    }

    /**
	 * 克隆对象按照Bar大小进行排列
	 * */
    private Transform DoSpawn(string mName, Transform mParent)
    {
        // After spawning from the effect pool, the row is reparented and its local position and
        // scale are reset so the grid decides its placement.
        Transform spawned = PoolManager.instance.poolEffect.DoSpawnNew(mName, mParent, 0);
        spawned.parent = mParent;
        spawned.localPosition = Vector3.zero;
        spawned.localScale = Vector3.one;
        return spawned;
    }

    /**
	 * 部署玩家UI
	 * */
	private void DeplyPlayer(Transform mRow, LadderPlayer mPlayer, int mIndex){
		// The rank shown is mIndex, the 1-based position in listPlayer, not the count of rows
		// displayed.
		mRow.Find ("Rank_Player_Rank").GetComponent<UILabel>().text = mIndex.ToString();
		mRow.Find ("Rank_Player_Name").GetComponent<UILabel>().text = mPlayer.m_Name;
		mRow.Find ("Rank_Player_Point").GetComponent<UILabel>().text = mPlayer.m_Score.ToString();

        #region 显示头像
        // A player id of "-1" marks the local player: that row uses the current role's icon and
        // the "mine" background, and becomes centerClick. If several rows match, the last one
        // wins.
        if (mPlayer.m_ID != "-1")
        {
            mRow.Find("Rank_Player_Head").GetComponent<UISprite>().spriteName = mPlayer.icon;        
            mRow.Find("Rank_Player_BGMine").gameObject.SetActive(false);
            mRow.Find("Rank_Player_BGOther").gameObject.SetActive(true);
		}else{
            mRow.Find("Rank_Player_Head").GetComponent<UISprite>().spriteName = ModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;
            mRow.Find("Rank_Player_BGOther").gameObject.SetActive(false);
            mRow.Find("Rank_Player_BGMine").gameObject.SetActive(true);
			centerClick = mRow.GetComponent<UICenterOnClick>();
		}
        #endregion
    }

    /**
	 * 部署Bar条
	 * */
	private void DeployBar(Transform mBar, LadderReportType mType, Ladder_Reward mReward){
		// The arrow sprite is set for every bar, whether or not it has a reward.
		mBar.Find ("RankUI_Bar_Arrow").GetComponent<UISprite>().spriteName = ViewTools.GetLadderTypeIcon(mType);
        // The gold, diamond, chest and title are filled only when the reward has a nonzero chest;
        // otherwise only the chest is hidden.
        if (mReward != null && mReward.chest != 0)
        {
            mBar.Find("RankUI_Bar_Chest").gameObject.SetActive(true);
        	mBar.Find ("RankUI_Bar_Stars/RankUI_Bar_Stars_Num").GetComponent<UILabel>().text = string.Format("×{0}",mReward.gold.ToString());
        	mBar.Find ("RankUI_Bar_Diamond/RankUI_Bar_Diamond_Num").GetComponent<UILabel>().text = string.Format("×{0}",mReward.diamond.ToString());

			// This field is overwritten by each bar, so after DeployList it refers to the last
			// bar's chest texture.
			RankUI_Bar_Chest = mBar.Find ("RankUI_Bar_Chest").GetComponent<UITexture>();
			if (!box_renderTexDic.ContainsKey(mReward.chest))
				box_renderTexDic[mReward.chest] = Camera_RenderTex.LoadRenderTex(RankUI_Bar_Chest.transform);
			ViewTools.ShowBox(RankUI_Bar_Chest,RankUI_Bar_Chest.transform,mReward.chest,box_renderTexDic[mReward.chest]);

        	switch (mType) {
        	case LadderReportType.Up:
        		mBar.Find ("RankUI_Bar_Title").GetComponent<UILabel>().text = LanguageManager.GetInfoByID(1070);
        		break;
        	case LadderReportType.Stay:
        		mBar.Find ("RankUI_Bar_Title").GetComponent<UILabel>().text = LanguageManager.GetInfoByID(1071);
        		break;
        	// The Down case sets no title and leaves the title label's text untouched.
        	case LadderReportType.Down:
        		break;
        	}
        }else{
            mBar.Find("RankUI_Bar_Chest").gameObject.SetActive(false);
        }
    }

    /**
	 * 清楚所有的列表
	 * */
	private void ClearList(){
		// Each non-null row goes back to the pool and its slot is nulled before the list is
		// emptied.
		for (int i = 0; i < listItems.Count; i++) {
			if (listItems [i] != null) {
				PoolManager.instance.poolEffect.DoDeSpawn(listItems[i]);
			}

			listItems[i] = null;
		}
		listItems.Clear ();
	}

    #region 监听

    /// <summary>
    /// 刷新排行榜数据
    /// </summary>
    private void e_RefreshLadderRanking(object mValue)
    {
        DeployList();
    }

    /// <summary>
    /// 刷新当前玩家奖杯ID情况
    /// </summary>
    /// <param name="mValue"></param>
    private void e_RefreshLadderID(object mValue)
    {
        // The payload element supplies only the ladder name; the icon, level and supreme badge
        // come from the module's LadderElement. ladderName is parsed as a language id, so
        // int.Parse throws FormatException on non-numeric text.
        LadderDataElement element = mValue as LadderDataElement;
		pic_Main_Ladder_IconBG.spriteName = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
        lbl_Main_Ladder_IconLv.text = ModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
        lbl_Main_Ladder_Name.text = LanguageManager.GetInfoByID(int.Parse(element.LadderData.ladderName));

        Rank_Title_Supreme.SetActive(ModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
        Rank_Title_Supreme_Num.text = string.Format("×{0}", ModuleManager.GetLadderDataModule().LadderStar);
    }

    /// <summary>
    /// 计时赛倒计时
    /// </summary>
    /// <param name="mValue"></param>
    private void e_Ladder_PerSecond(object mValue)
    {
        // mValue must be a boxed int, or the cast throws. For example, 90061 s gives 1 day
        // (86400), 3661 % 3600 = 61 → 1 hour, 61 / 60 → 1 minute and 1 second, each followed by
        // its unit text from language ids 1079–1082.
        int AllSeconds = (int)mValue;
        string mTime = string.Format("{0}{4}{1}{5}{2}{6}{3}{7}", AllSeconds / (3600 * 24), AllSeconds % (3600 * 24) / 3600, AllSeconds % 3600 / 60, AllSeconds % 60
            , LanguageManager.GetInfoByID(1079), LanguageManager.GetInfoByID(1080), LanguageManager.GetInfoByID(1081), LanguageManager.GetInfoByID(1082));

        // Zero seconds clears the label instead of showing all-zero units.
        lbl_Main_Ladder_Time.text = (AllSeconds == 0) ? string.Empty : mTime;
    }

    #endregion


    #region Cilck

    /// <summary>
	/// 关闭界面
	/// </summary>
	void OnClick_Close(){
        // Closing the ladder view returns to the game start view.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LadderUI);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
    }

	/// <summary>
	/// 获得奖励
	/// </summary>
	void OnClick_GetReward(){
        Group_GetReward.SetActive(false);
        if (showBoxID != 0)
        {
            // The chest id is stored on the box data module before OpenView, so the box view can
            // read which chest to open.
            BoxDM.showBoxID = showBoxID;
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
        }

        // The pending reward id and type are both set to -1, whether or not a chest was opened.
        ModuleManager.GetLadderDataModule().SetShowRewardID(-1);
        ModuleManager.GetLadderDataModule().SetShowRewardType(-1);

    }

    BoxDataModule BoxDM
    {
        get
        {
            // The box data module is looked up again on every access.
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        }
    }
    #endregion

    #region 语言
    /// <summary>
    /// This parameterless overload does nothing; the refresh happens in the LanguageType overload,
    /// which OperateEvent calls.
    /// </summary>
    public void OnLanguageChange() {
    }
    public void OnLanguageChange(LanguageType languageType) {
        // Redraws the title name and rebuilds the list so the bar titles pick up the new
        // language's text.
        e_RefreshLadderID(ModuleManager.GetLadderDataModule().LadderElement);
        DeployList();
    }
    #endregion
    
}
