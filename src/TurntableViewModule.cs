/*
 * A turntable (prize wheel) popup built on NGUI widgets. ViewInit instantiates the prefab, caches
 * the eight prize slots, the 32 lights and the buttons by child name, and subscribes to dispatcher
 * events. ViewOpen resets the state and starts the ball-blinking coroutine. A spin is paid either
 * in stars through onClick_DoRandom, or by a rewarded video through OnClickViewVideo and the
 * OnViewVideo callback; both take a slot id from the turntable data module and pass it to
 * DoRandom. DoRandom plays YieldShowAnimation, then grants the reward, returns mState to idle and
 * opens the tips view.
 */
using System;
using System.Collections;
using System.Linq;
using KEngine;
using System.Collections.Generic;
using UnityEngine;
using LocalModels;
using LocalModels.Bean;

public class TurntableViewModule : IZViewInterface, ILanguage, ZEventExecute
{
	/// <summary>
	/// Either idle or turnning; both spin entry points refuse to start while not idle, and the idle
	/// light blinking and button refresh are skipped during a spin.
	/// </summary>
	private TurntableState mState;
   /**UI变量**/
	#region
	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;
	/// <summary>
	/// Indexed 0–7 by slot, while reward ids passed around as mID are 1-based, so slot mID is found
	/// at index mID - 1.
	/// </summary>
	private UIBasicSprite[] pics_Icon = new UIBasicSprite[8]; //图片
	private UILabel lbl_coolDown;//倒计时
	private UILabel lbl_Free;//免费抽取
	private UITexture tex_Christmas;
	#endregion
	/**UI变量 end**/

	/**属性区域**/
		
   public string GetName()                //获取界面名
   {
	   return ViewNames.m_TurntableViewModule;
   }

	private bool IsActiveSelf {
		// False before ViewInit has created the root object, and while the root is hidden.
		get { return m_gameobject != null && m_gameobject.activeSelf; }
	}

	UISprite pic_TurntableGround;
	UILabel Christmasnum;
	UIButton ChristmasButton;
	UILabel ChristmasOK;

	SelectRoleBehaviourScript roleSprite;
	public SelectRoleBehaviourScript RoleSprite {
		get {
			if (roleSprite == null) {
				// The result is cached, but if no instance is found the field stays null and the
				// scene is searched again on the next access.
				roleSprite = GameObject.FindObjectOfType<SelectRoleBehaviourScript> ();
			}
			return roleSprite;
		}
	}

	Transform TargetPos;
	TweenPosition tween_Icon;

	#region
	private UISprite[] arrayItemGround = new UISprite[8];
	private UISprite[] smallIcons = new UISprite[8];
	private UILabel[] lbls_Num = new UILabel[8];
	private UISprite[] pics_SpriteIcon = new UISprite[8];//图片
	private UISprite[] pics_OutsidePoint = new UISprite[16];
	private UISprite[] pics_InsidePoint = new UISprite[16];
	//每个十二点方向下的四个角
	private UISprite[] ball_arr = new UISprite[8];
	private UISprite[] spBG = new UISprite[8];
	private UISprite[] spBG_Occlusion = new UISprite[8];
	#endregion
	/**属性区域 end**/

	public void ViewDestory ()
	{
		// Removes the four listeners added in ViewInit; the OnViewVideo listener is paired
		// separately by ViewOpen and ViewClose.
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.e_RefreshBlinkOne, e_RefreshBlinkOne);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.OnRefreshTime, OnRefreshTime);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.OnRefreshTurntableDataTime, OnRefreshTurntableDataTime);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);
	}

	UIButton btn_Close;
	bool isViewingVideo;

	public GameObject ViewInit ()
	{      
		m_gameobject = GameObject.Instantiate (LoadManager.Load<GameObject> ("Prefabs/UIWindow/UITurntableUIView"));
		// Maps child names to objects; every indexer lookup below throws if the prefab lacks that
		// name.
		m_gameobjectDic = ViewTools.collectAllGameObjects (m_gameobject);

		for (int i = 0; i < 8; i++) {
			// Table entry i fills slot i + 1, since prefab child names are 1-based, so ListTable
			// needs at least eight entries.
			Turntable_table _info = ModuleManager.GetTurntableDataModule ().ListTable [i];
			arrayItemGround [i] = m_gameobjectDic ["box_diban_" + (i + 1)].GetComponent<UISprite> ();
			pics_Icon [i] = m_gameobjectDic ["pic_Icon_" + (i + 1)].GetComponent<UIBasicSprite> ();
			pics_SpriteIcon [i] = m_gameobjectDic ["pic_Icon_" + (i + 1)].GetComponent<UISprite> ();
			// The icon may be another UIBasicSprite kind (pic_Icon_1 is also read as a UITexture
			// below), in which case GetComponent gives null and the table icon name is not
			// applied.
			if (pics_SpriteIcon [i] != null) {
				pics_SpriteIcon [i].spriteName = _info.icon;
			}
			lbls_Num [i] = m_gameobjectDic ["lbl_Num_" + (i + 1)].GetComponent<UILabel> ();
			lbls_Num [i].text = _info.num.ToString ();

			smallIcons [i] = m_gameobjectDic ["Sprite_small_" + (i + 1)].GetComponent<UISprite> ();
			smallIcons [i].spriteName = ViewTools.currencyIcon ((AwardType)_info.type);

			ball_arr [i] = m_gameobjectDic ["Ball_" + (i + 1)].GetComponent<UISprite> ();

		}
		for (int i = 0; i < 16; i++) {
			pics_OutsidePoint [i] = m_gameobjectDic ["lightL" + (i + 1)].GetComponent<UISprite> ();
			// lightL1–lightL16 form the outer ring and lightL17–lightL32 the inner ring; two
			// lights per slot, with slot k centred on index 2k.
			pics_InsidePoint [i] = m_gameobjectDic ["lightL" + (i + 1 + 16)].GetComponent<UISprite> ();
		}
		 
		btn_Close = m_gameobjectDic ["btn_Close"].GetComponent<UIButton> ();
		btn_Close.onClick.Add (new EventDelegate (onClick_Close));

		lbl_coolDown = m_gameobjectDic ["lbl_coolDown"].GetComponent<UILabel> ();
		lbl_Free = m_gameobjectDic ["lbl_Free"].GetComponent<UILabel> ();
		tex_Christmas = m_gameobjectDic ["pic_Icon_1"].GetComponent<UITexture> ();
		pic_TurntableGround = m_gameobjectDic ["pic_TurntableGround"].GetComponent<UISprite> ();
		Christmasnum = m_gameobjectDic ["Christmasnum"].GetComponent<UILabel> ();
		ChristmasOK = m_gameobjectDic ["Christmasok"].GetComponent<UILabel> ();
		ChristmasButton = m_gameobjectDic ["ChristmasButton"].GetComponent<UIButton> ();
		TargetPos = m_gameobjectDic ["TargetPos"].transform;
		tween_Icon = m_gameobjectDic ["tween_Icon"].GetComponent<TweenPosition> ();
		group_noVideo = m_gameobjectDic ["group_noVideo"];

		EventDispatcher.Instance.AddListenerTrigger (EventNameList.e_RefreshBlinkOne, e_RefreshBlinkOne);
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.OnRefreshTime, OnRefreshTime);

		EventDispatcher.Instance.AddListenerTrigger (EventNameList.OnRefreshTurntableDataTime, OnRefreshTurntableDataTime);

		SmallBG = m_gameobjectDic ["SmallBG"];
		Arrow = m_gameobjectDic ["Arrow"];
		btn_Free = m_gameobjectDic ["btn_Free"].GetComponent<UIButton> ();
		btn_Video = m_gameobjectDic ["btn_Video"].GetComponent<UIButton> ();
		btn_Discount = m_gameobjectDic ["btn_Discount"].GetComponent<UIButton> ();
		btn_Diamon = m_gameobjectDic ["btn_Diamon"].GetComponent<UIButton> ();

		UIEventListener.Get (btn_Free.gameObject).onClick = OnClickFree;
		UIEventListener.Get (btn_Video.gameObject).onClick = OnClickVideo;
		UIEventListener.Get (btn_Discount.gameObject).onClick = OnClickDiscount;
		UIEventListener.Get (btn_Diamon.gameObject).onClick = OnClickDiamon;
		Turntable_TimesRemain_2 = m_gameobjectDic ["Turntable_TimesRemain_2"].GetComponent<UILabel> ();
		btn_ViewVideoSprite_Price_Discount = m_gameobjectDic ["btn_ViewVideoSprite_Price_Discount"].GetComponent<UILabel> ();
		btn_ViewVideoSprite_Price = m_gameobjectDic ["btn_ViewVideoSprite_Price"].GetComponent<UILabel> ();
		starSpriteLabel_Price = m_gameobjectDic ["starSpriteLabel_Price"].GetComponent<UILabel> ();
		Turntable_Time_2 = m_gameobjectDic ["Turntable_Time_2"].GetComponent<UILabel> ();
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.Turntable_Miss_Left_Time, OnTurntable_Miss_Left_Time);

		for (int i = 0; i < 8; i++) {
			spBG [i] = m_gameobjectDic ["bg_Img_" + (i + 1)].GetComponent<UISprite> ();
			// Each slot's occlusion overlay is the prefab sibling named "bg_Img_N (1)".
			spBG_Occlusion [i] = m_gameobjectDic ["bg_Img_" + (i + 1) + " (1)"].GetComponent<UISprite> ();
		}

		return m_gameobject;
	}

	//转盘tempModel
	Transform tempIconModel;

	/// <summary>
	/// 本模块打开的时候调用此方法
	/// </summary>
	public void ViewOpen ()
	{
		// Cleared on each open so an ad left unfinished during an earlier opening does not block
		// video spins now.
		isViewingVideo = false;
		if (tempIconModel != null) {
			PoolManager.instance.poolSkin.Despwan (tempIconModel);
			tempIconModel = null;
		}
		mState = TurntableState.idle;
		// The flag keeps exactly one OnViewVideo subscription per open/close pair; ViewClose
		// removes it.
		if (!isAddViewVideo) {
			isAddViewVideo = true;
			EventDispatcher.Instance.AddListenerTrigger (EventNameList.OnViewVideo, OnViewVideo);
		}
		// Runs the day rollover check once at open; it returns early if the root is not active.
		OnRefreshTime (null);
		RefreshBtns ();

		ZCoroutineController.CoroutineInit (ZCoroutineType.Turntable_ChangeLight, ChangeLight ());
		// Index -1 matches no slot, so with Positive true every overlay is hidden.
		RefreshSPBG_Occlusion (-1);
	}

	private void RefreshSPBG()
	{
	}
	/// <summary>
	/// Positive true shows only the overlay at index; false shows every overlay except that one, so
	/// -1 with false shows all eight.
	/// </summary>
	private void RefreshSPBG_Occlusion(int index,bool Positive=true)
	{
		for (int a = 0; a < 8; a++) {
			if (Positive)
				spBG_Occlusion [a].gameObject.SetActive (index == a);
			else
				spBG_Occlusion [a].gameObject.SetActive (!(index == a));
		}
	}
	/// <summary>
	/// 刷新页面按钮状态
	/// </summary>
	private void RefreshBtns ()
	{
		// Star price grows by 100 per spin already taken today: TurnTimes 0 costs 100, TurnTimes 3
		// costs 400; remaining spins are 20 - TurnTimes.
		starSpriteLabel_Price.text = string.Format ("{0}", 100 * ModuleManager.GetTurntableDataModule ().TurnTimes + 100);
		Turntable_TimesRemain_2.text = string.Format ("{0}", 20 - ModuleManager.GetTurntableDataModule ().TurnTimes);
		//转盘救济关闭
		if (ModuleManager.GetTurntableDataModule ().TurnTimes >= 20) {
			// Once 20 spins are used, the main-screen entry flag is cleared and the view closes
			// itself; EndTurning and the data refresh event can both reach this.
			ModuleManager.GetTurntableDataModule ().ClearMainEnterLeftShowTurntable ();
			ZEntity<ZViewSystemManager>.GetEntity ().CloseView (GetName ());
		}
	}

	/// <summary>
	/// 点击转动时，设置转动按钮状态
	/// </summary>
	/// <param name="free">If set to <c>true</c> free.</param>
	/// <param name="video">If set to <c>true</c> video.</param>
	/// <param name="discount">If set to <c>true</c> discount.</param>
	/// <param name="diamon">If set to <c>true</c> diamon.</param>
	private void SetBtn_turnState (bool free, bool video, bool discount, bool diamon)
	{
		btn_Free.gameObject.SetActive (free);
		btn_Video.gameObject.SetActive (video);
		btn_Discount.gameObject.SetActive (discount);
		btn_Diamon.gameObject.SetActive (diamon);
	}
	/// <summary>
	/// 开始转动时，隐藏关闭按钮
	/// </summary>
	private void StartTurning ()
	{
		btn_Close.gameObject.SetActive (false);
	}

	private void EndTurning ()
	{
		// Called from the spin continuation before the tips view opens; RefreshBtns here may close
		// the view if this spin reached the limit.
		btn_Close.gameObject.SetActive (true);
		RefreshBtns ();
	}

	/// <summary>
	/// 关闭窗口时，移除视频回调监听并回收模型。
	/// </summary>
	public void ViewClose ()
	{
		if (isAddViewVideo) {
			isAddViewVideo = false;
			EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.OnViewVideo, OnViewVideo);
		}
		if (tempIconModel != null) {
			PoolManager.instance.poolSkin.Despwan (tempIconModel);
			tempIconModel = null;
		}
	}

	public void RegisterEvents (ZEventManager eventSystem)
	{

	}

	public void OperateEvent (ZEventData eventObject)
	{
	}

	/// <summary>
	/// 用于免费点击转动按钮调用
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnClickFree (GameObject obj)
	{
		onClick_DoRandom ();
	}

	/// <summary>
	/// 使用视频点击转动按钮调用
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnClickVideo (GameObject obj)
	{
		OnClickViewVideo ();
	}

	/// <summary>
	/// 使用钻石点击转动按钮调用
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnClickDiscount (GameObject obj)
	{
		onClick_DoRandom ();
	}

	/// <summary>
	/// 使用钻石点击转动按钮调用
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnClickDiamon (GameObject obj)
	{
		onClick_DoRandom ();
	}

	/// <summary>
	/// 解决每次只能刷新一次的奖励倒计时
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnTurntable_Miss_Left_Time (object obj)
	{
		// For durations under a day TimeSpan prints "hh:mm:ss", and removing the first three
		// characters leaves "mm:ss": 125 seconds gives "00:02:05", shown as "02:05".
		Turntable_Time_2.text = new TimeSpan (0, 0, ModuleManager.GetTurntableDataModule ().left_turn_main_btn).ToString ().Remove (0, 3);
	}

	/// <summary>
	/// 判断视频广告是否就绪
	/// </summary>
	/// <returns></returns>
	private bool IsAreadyVideo ()
	{
		return MimoSdk.Instance.isReadyVideoAd ();
	}

	bool isAddViewVideo = false;

	private void OnClickViewVideo ()
	{
		if (mState != TurntableState.idle) {
			return;
		}
		//等待上一次状态
		if (isViewingVideo) {
			return;
		}
		if (ViewTools.ShowConnectTips ()) {
			return;
		}
		// When no ad is ready the player sees a prompt and a load is requested; the tap does not
		// spin and must be repeated later.
		if (!IsAreadyVideo ()) {
			ViewTools.ShowPromptText (LanguageManager.GetInfoByID (1002));
			MimoSdk.Instance.loadVideoAd ();
			return;
		}
		// Set before showing so OnViewVideo accepts the callback that follows.
		isViewingVideo = true;
		MimoSdk.Instance.showVideoAD ();
	}

	private void OnViewVideo (object mValue)
	{
		// Callbacks arriving when this view did not request the ad are ignored; any non-reward
		// result only clears the flag.
		if (mValue == null || !isViewingVideo) {
			return;
		}
		isViewingVideo = false;
		if ((VideoCallBack)mValue == VideoCallBack.Reward) {
			// A video spin neither charges stars nor increments TurnTimes here; a negative result
			// means no spin, and the next ad is preloaded either way.
			int _ranResult = ModuleManager.GetTurntableDataModule ().DoRandom ();
			if (_ranResult >= 0) {
				DoRandom (_ranResult);
			}
			MimoSdk.Instance.loadVideoAd ();
		} 
	}

	//转盘刷新事件回掉 
	private void OnRefreshTurntableDataTime (object obj)
	{
		// Skipped mid-spin because RefreshBtns may close the view while the animation is still
		// running.
		if (mState != TurntableState.idle) {
			return;
		}

		RefreshBtns ();
	}

	private void OnRefreshTime (object obj)
	{
		if (!IsActiveSelf) {
			return;
		}

		if (ModuleManager.GetTurntableDataModule ().IsNewDay ()) {
			ModuleManager.GetTurntableDataModule ().SetNewData ();
		}
	}

	/// <summary>
	/// 回掉刷新
	/// </summary>
	/// <param name="mValue">M value.</param>
	private void e_RefreshBlinkOne (object mValue)
	{
		if (mState == TurntableState.idle) {
			// mValue must be a boxed int; parity alternates the rings, so an even _loop lights
			// inner even indices and outer odd ones, and the next value swaps them.
			int _loop = (int)mValue;
			for (int i = 0; i < 16; i++) {
				//亮起大点
				pics_InsidePoint [i].gameObject.SetActive ((i + _loop) % 2 == 0); 
				//亮起小点
				pics_OutsidePoint [i].gameObject.SetActive ((i + _loop + 1) % 2 == 0);
			}
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	void onClick_Close ()
	{
		ZEntity<ZViewSystemManager>.GetEntity ().CloseView (GetName ());
	}

	/// <summary>
	/// 转动事件
	/// </summary>
	void onClick_DoRandom ()
	{
		if (mState != TurntableState.idle) {
			return;
		}
		bool isTurning = false;
		// The cost is passed as a negative amount; the spin proceeds only if the callback has set
		// isTurning to true before DoConsumption returns, and TurnTimes rises only on success.
		ViewTools.DoConsumption (-1 * (100 * ModuleManager.GetTurntableDataModule ().TurnTimes + 100), CurrencyType.star, result => {
			if (result) {
				isTurning = true;
				ModuleManager.GetTurntableDataModule ().TurnTimes += 1;
			} else {
				ViewTools.ShowPromptText (LanguageManager.GetInfoByID (1041));
			}
		});	
		if (!isTurning) {
			return;
		}

		int _ranResult = ModuleManager.GetTurntableDataModule ().DoRandom ();
		if (_ranResult >= 0) {
			DoRandom (_ranResult);
		}
	}

	void DoRandom (int _ranResult)
	{
		// Number of spins used, appended to the analytics event id.
		var _turnsUsed=ModuleManager.GetTurntableDataModule ().GetTotalTimes ()-ModuleManager.GetTurntableDataModule ().GetLeftTotalTimes();//转盘积极

		UmengUtils.m_builder.SendMessageByID (GAEventType.Turntable_ + _turnsUsed);//转盘积极发送

		Turntable_TimesRemain_2.text = string.Format ("{0}", 20 - ModuleManager.GetTurntableDataModule ().TurnTimes);
		EventDispatcher.Instance.InvokeTrigger (EventNameList.Turntable_Get_One,0);//未领取转盘奖励取消
		StartTurning ();
		// Set before the animation starts so repeated taps and idle events are ignored until the
		// reward is handled.
		mState = TurntableState.turnning;
		ZAudioManager.Instantiate ().PlayEffectAudio (CommonDefine.Audio_Turntable_start);
		// The continuation runs after YieldShowAnimation completes, so the reward is granted only
		// after the wheel has stopped.
		KAsync.Start ().Coroutine (YieldShowAnimation (_ranResult)).Then (delegate {
			var _reward = ModuleManager.GetTurntableDataModule ().GetReward (_ranResult);
			var _showReward = new TurnReward ();
			_showReward.num = _reward.num;
			_showReward.spriteName = _reward.icon;
			_showReward.type = _reward.type;
			Debug.Log ("AwardType : " + ((AwardType)_reward.type));
			if (_reward.type == (int)AwardType.Role) {
				mState = TurntableState.idle;
				//1-6
				//随机一个角色编号
				int r_index = _reward.weightPiece.ListStringToInt (';').ListIntRandIndexForWeight ();

				ViewTools.DoAward ((AwardType)_reward.type, _reward.num, r_index + 1);

				var _award = ZEntity<LocalModelManager>.GetEntity ().GetItem_AwardModelInstance ().GetAllElements ().FirstOrDefault (item => {
					return item.roleID == r_index + 1;
				});
				// With no matching award entry, the tips view keeps the table icon.
				if (_award != null) {
					_showReward.spriteName = _award.icon;
				}
			}
			else if (_reward.type == (int)AwardType.Rolepiece) {
				mState = TurntableState.idle;
				//0-3
				//随机一个角色编号
				int r_index = _reward.weightPiece.ListStringToInt (';').ListIntRandIndexForWeight ();

				ViewTools.DoAward ((AwardType)_reward.type, _reward.num, r_index + 1);

				var _award = ZEntity<LocalModelManager>.GetEntity ().GetItem_AwardModelInstance ().GetAllElements ().FirstOrDefault (item => {
					return item.roleID == r_index + 1 && item.type == (int)AwardType.Rolepiece;
				});
				if (_award != null) {
					_showReward.spriteName = _award.icon;
				}
			} else {
				var _holdTime = 0f;
				if (_reward.type == (int)AwardType.Christmasmoney) {
					// The icon flies from the winning slot to the counter; TargetPos serves as a
					// scratch transform that converts both world positions into local coordinates
					// for the tween.
					_holdTime = tween_Icon.duration;
					tween_Icon.gameObject.GetComponent<UISprite> ().spriteName = _reward.icon;
					TargetPos.position = pics_Icon [_ranResult - 1].transform.position;
					tween_Icon.from = TargetPos.localPosition;
					TargetPos.position = Christmasnum.transform.position;
					tween_Icon.to = TargetPos.localPosition ;
					tween_Icon.gameObject.SetActive (true);
					tween_Icon.ResetToBeginning (false);
					tween_Icon.Play (true);
				}
				
				// For types other than Christmasmoney the wait is 0, so the award comes almost at
				// once; the tips view below still opens before this delayed grant runs.
				KAsync.Start ().WaitForSeconds (_holdTime).Then (delegate {
					mState = TurntableState.idle;
					ViewTools.DoAward ((AwardType)_reward.type, _reward.num);
					tween_Icon.gameObject.SetActive (false);
				});	
			}
			EndTurning ();
			TurntableTipsViewModule._reward = _reward;
			TurntableTipsViewModule.Reward = _showReward;
			ZEntity<ZViewSystemManager>.GetEntity ().OpenView (ViewNames.TurntableTipsViewModule);
		});

		// 转动次数
		ModuleManager.GetTurntableDataModule ().TurnTableTimes += 1;
		UmengUtils.m_builder.SendMessageByID (string.Format ("{0}{1}", GAEventType.Turntabel_reward, _ranResult));
	}

	/// <summary>
	/// Three phases: two seconds of fast cycling at 0.01 s steps from a random slot, a slowing
	/// approach that stops on slot mID - 1, then a highlight lasting the slot's TweenColor duration
	/// before everything is reset.
	/// </summary>
	IEnumerator YieldShowAnimation (int mID)
	{
		Arrow.SetActive (false);
        
		float _endTime = Time.time + 2F;
		float _holdTime = 0.01f;
		int _index =UnityEngine.Random.Range(0,8);
		while (_endTime > Time.time) {
			_index++;
			if (_index > 7) {
				_index = 0;
			}
			ShowTurnIndexAsID (_index % 8);
			ZAudioManager.Instantiate ().PlayEffectAudio (CommonDefine.Audio_Turntable_process);
			yield return new WaitForSeconds (_holdTime);
		}

		// _index is 0–7 here, so _target starts at -14 to -7 and the approach takes mID + 15 -
		// _index steps; for example mID 3 and _index 5 give _target -9 and 13 steps.
		int _target = (_index - 14);

		while (_target != mID + 1) {
			// The divisor is the steps left, never zero inside the loop, so the delay grows by
			// 0.07/13 on the first step of that example and by 0.07 on the last.
			_holdTime += 0.07f / (mID + 1 - _target);
			if (_target > 0) {
				// C# remainder keeps the dividend's sign, hence Abs; positive targets map 1→0 …
				// 8→7, and the last lit target, mID, always lands on slot mID - 1.
				int _lightIndex = Mathf.Abs (_target % 8) - 1;
				if (_lightIndex < 0)
					_lightIndex = 7;
				ShowTurnIndexAsID (_lightIndex);
			} else {
				// Non-positive targets count back from slot 7: 0→7, -1→6, -9→6, so lights move
				// forward as _target rises.
				ShowTurnIndexAsID (7 - Mathf.Abs (_target % 8));
			}
			ZAudioManager.Instantiate ().PlayEffectAudio (CommonDefine.Audio_Turntable_process);
			_target += 1;
			yield return new WaitForSeconds (_holdTime);
		}
		for (int i = 0; i < 8; i++) {
			// The winner stays bright while every other slot is dimmed and its count label hidden
			// until the reset below.
			if (i == mID - 1) {
				pics_Icon [i].color = Color.white;
			} else {
				lbls_Num [i].gameObject.SetActive (false);
				pics_Icon [i].color = ExtendTools.HexToColor ("545454FF");
			}
		}
		var _reward = ModuleManager.GetTurntableDataModule ().GetReward (mID);
		if (_reward.type == (int)AwardType.Diamonds) {
			ZAudioManager.Instantiate ().PlayEffectAudio (CommonDefine.Audio_Turntable_end2);
		} else {
			ZAudioManager.Instantiate ().PlayEffectAudio (CommonDefine.Audio_Turntable_end1);
		}

		pic_TurntableGround.gameObject.SetActive (true);
		arrayItemGround [mID - 1].transform.TweenColorPlay ();
		// Runs alongside this coroutine, flashing the rings for the same TweenColor duration.
		KAsync.Start ().Coroutine (YieldShowFast (mID));
		pics_Icon [mID - 1].transform.TweenScalePlay ();


		RefreshSPBG_Occlusion(mID-1,false);



		// Swaps the winner's background between the two sprite names for the highlight, and
		// restores the old name afterwards.
		string oldName=spBG [mID - 1].spriteName;
		string newName="ScoreUI_Rotary table2";
		if (oldName== "ScoreUI_Rotary table2")
			newName="ScoreUI_Rotary table1";
		else newName="ScoreUI_Rotary table2";

		spBG [mID - 1].spriteName=newName;
		yield return new WaitForSeconds (arrayItemGround [mID - 1].GetComponent<TweenColor> ().duration);
		spBG [mID - 1].spriteName=oldName;

		pic_TurntableGround.gameObject.SetActive (false);
		Arrow.SetActive (true);
		RefreshSPBG_Occlusion(-1);
		for (int i = 0; i < 8; i++) {
			pics_Icon [i].color = Color.white;
			lbls_Num [i].gameObject.SetActive (true);
			arrayItemGround [i].gameObject.SetActive (false);
			arrayItemGround [i].color = Color.white;
		}
	}

	IEnumerator YieldShowFast (int mID)
	{
		// Toggles both rings every 0.05 s until the winning slot's TweenColor duration has passed.
		float _endTime = Time.time + arrayItemGround [mID - 1].GetComponent<TweenColor> ().duration;
		int _index = 0;
		while (_endTime > Time.time) {
			_index++;
			//闪烁转盘外圈灯效
			for (int i = 0; i < 16; i++) {
				//亮起大点
				pics_InsidePoint [i].gameObject.SetActive ((i + _index) % 2 == 0); 
				//亮起小点
				pics_OutsidePoint [i].gameObject.SetActive ((i + _index + 1) % 2 == 0);
			}
			yield return new WaitForSeconds (0.05F);
		}
	}

	/// <summary>
	/// 亮起指定灯光
	/// </summary>
	void ShowTurnIndexAsID (int mID)
	{
		for (int i = 0; i < 16; i++) {
			pics_InsidePoint [i].gameObject.SetActive (false); 
			pics_OutsidePoint [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < 8; i++) {
			arrayItemGround [i].gameObject.SetActive (false);
		}
		// Slot mID lights ring indices 2·mID - 1 to 2·mID + 1 with wraparound: slot 0 lights 15, 0
		// and 1; slot 7 lights 13, 14 and 15.
		int _index = mID * 2;
		int _prevIndex = _index - 1;
		if (_prevIndex < 0) {
			_prevIndex = 15;
		}
		int _nextIndex = _index + 1;
		if (_nextIndex > 15) {
			_nextIndex = 0;
		}
		pics_InsidePoint [_index].gameObject.SetActive (true);
		pics_InsidePoint [_prevIndex].gameObject.SetActive (true);
		pics_InsidePoint [_nextIndex].gameObject.SetActive (true);
		pics_OutsidePoint [_index].gameObject.SetActive (true);
		pics_OutsidePoint [_prevIndex].gameObject.SetActive (true);
		pics_OutsidePoint [_nextIndex].gameObject.SetActive (true);

		arrayItemGround [mID].gameObject.SetActive (true);
	}
	//转盘外圈五彩灯闪烁效果

	IEnumerator ChangeLight ()
	{
		// Skips one frame before the first check; the loop ends once the root object is
		// deactivated, and ViewOpen starts it again.
		yield return null;
		bool light = false;
		while (m_gameobject.activeSelf) {
			for (int i = 0; i < 8; i++) {
				if (light) {
					// Neighbouring balls get opposite sprites and all swap every 0.2 s, giving an
					// alternating blink.
					ball_arr [i].spriteName = i % 2 == 0 ? "ScoreUI_raffle3" : "ScoreUI_raffle4";
				} else {
					ball_arr [i].spriteName = i % 2 == 0 ? "ScoreUI_raffle4" : "ScoreUI_raffle3";
				}
			}
			yield return new WaitForSeconds (0.2f);
			light = !light;
		}
	}

	public void OnLanguageChange ()
	{
	}

	public void OnLanguageChange (LanguageType languageType)
	{
	}

	UILabel Turntable_TimesRemain_2;
	UILabel btn_ViewVideoSprite_Price_Discount;
	UILabel btn_ViewVideoSprite_Price;
	UILabel starSpriteLabel_Price;
	UILabel Turntable_Time_2;

	GameObject SmallBG;
	GameObject Arrow;
	UIButton btn_Free;
	UIButton btn_Video;
	UIButton btn_Discount;
	UIButton btn_Diamon;
	public GameObject group_noVideo;
}
