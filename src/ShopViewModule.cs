/*
 * Builds and refreshes the shop screen, which stacks gift packs, diamond packs, surprise packs and
 * remove-ads packs down one scroll view. ViewInit caches the section containers from an object
 * held by GameLauncher. ViewOpen reparents that object, pulls fresh config lists from
 * ShopDataModule and calls RefreshMenu. RefreshMenu reuses pooled item widgets, fills them from
 * each Shop_Config and moves a running Y offset down the page. Purchase buttons route through
 * SetBtnFun into OnClickShopItem or OnClickSurpriseItem, which record selectShopConfigID, so
 * BuySelectItem (called from the surprise popup) buys the last chosen entry.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Kz;
using UnityEngine;
using KEngine;
using DG.Tweening;
using LocalModels.Bean;
public class ShopViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;
    /// <summary>
    /// Pooled widgets for each section. Entries are reused by index across refreshes; when the data
    /// shrinks, SetObjState hides the extras instead of removing them.
    /// </summary>
    private List<Shop_Gift_Item> giftItemList = new List<Shop_Gift_Item>();
    private List<Shop_Gift_Item> removeItemList = new List<Shop_Gift_Item>();
    private List<Shop_Diamon_Item> diamonItemList = new List<Shop_Diamon_Item>();
    private List<Shop_Gift_Item> surpriseItemList = new List<Shop_Gift_Item>();
    private ShopGiftView giftView;
    private ShopGiftView removeADView;
    private ShopDiamonView diamonView;
    private ShopGiftView surpriseView;
    /// <summary>
    /// These four lists are replaced by ShopDM.GetShopConfigs on every ViewOpen, and RefreshMenu
    /// sorts some of them in place.
    /// </summary>
    private List<Shop_Config> giftData = new List<Shop_Config>();
    private List<Shop_Config> removeData = new List<Shop_Config>();
    private List<Shop_Config> diamonData = new List<Shop_Config>();
    private List<Shop_Config> surpriseData = new List<Shop_Config>();
    /// <summary>
    /// Config ID of the last clicked shop or surprise item. BuySelectItem reads it later.
    /// </summary>
    private int selectShopConfigID;
    /// <summary>
    /// Set to the clicked button's world position by every click handler built in SetBtnFun.
    /// </summary>
    private Vector3 effStartPos;
    private Vector3 effEndPos;
    private TweenElement tweenEle;

    /// <summary>
    /// Keeps the entrance tween to at most one play for the life of this module, rather than one
    /// per refresh.
    /// </summary>
    private bool isPlayedTween = false;
    private UIScrollView scrollview;
    public ShopViewModule()
    {
    }
    public ShopDataModule ShopDM{
        get{
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
        }
    }
    public GameDataModule GetGameDataModule(){
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }
    LocalModels.LocalModelManager localModelM
    {
        get
        {
            return LocalModels.LocalModelManager.GetEntity();
        }
    }
    public string GetName()
    {
        return ViewNames.ShopUI;
    }
    public void ViewDestory()
    {

    }
    public GameObject ViewInit()
    {
        // The shop UI is an existing object taken from GameLauncher, not a loaded prefab, so the
        // dictionary keys below must match child names inside it.
        m_gameobject = GameLauncher.instance.shopUI;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        giftView = m_gameobjectDic["Container_Gift"].GetComponent<ShopGiftView>();
        removeADView = m_gameobjectDic["Container_ADS"].GetComponent<ShopGiftView>();
        diamonView = m_gameobjectDic["Container_Diamond"].GetComponent<ShopDiamonView>();
        surpriseView = m_gameobjectDic["Container_Surprise"].GetComponent<ShopGiftView>();

        scrollview = m_gameobjectDic["ScrollView"].GetComponent<UIScrollView>();
        // Drag starts are reported as an analytics event through onDragStarted.
        scrollview.onDragStarted += onDragStarted;
        return m_gameobject;
    }
    public void ViewOpen()
    {
        // Reparents the shop under the start view's shop container and resets its local transform
        // each time it opens.
        this.m_gameobject.transform.parent = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetShopView().transform;
        this.m_gameobject.transform.localPosition = Vector3.zero;
        this.m_gameobject.transform.localEulerAngles = Vector3.zero;
        this.m_gameobject.transform.localScale = Vector3.one;
        //打开ui时，刷新
        ShopDM.GetShopConfigs(out giftData, out diamonData, out removeData, out surpriseData);
        RefreshMenu();
        RefreshStar();
        // These subscriptions are paired with the removals in ViewClose and must stay in step with
        // them.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }
    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_ShopGiftLimitTImer, On_ShopGiftLimitTImer);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RechargeSucess, OnRechargeSucess);
    }
    public void RegisterEvents(ZEventManager eventSystem)
    {
		eventSystem.EventRegister ((int)ZEventType.CC_REFRESH_STARCOUNT,this);
    }
    /// <summary>
    /// 消息监听里统一，收到消息，执行，的方法
    /// </summary>
    /// <param name="eventObject"></param>
    public void OperateEvent(ZEventData eventObject)
    {
        // Events can arrive before ViewInit has run. With no cached object there is nothing to
        // refresh.
        if (m_gameobject == null)
        {
            return;
        }
		switch (eventObject.m_eventId)
		{
		case (int)ZEventType.CC_REFRESH_STARCOUNT:
			RefreshStar();
			break;
		}
    }

    private void onDragStarted(){
        UmengUtils.m_builder.SendMessageByID (GAEventType.UI_Slide_Store);
    }

    //刷新礼包限时
    private void On_ShopGiftLimitTImer(object obj)
    {
        // The payload is unboxed as an int. Only the tick that reaches zero rebuilds the menu;
        // other ticks are ignored.
        int time = (int)obj;
        if (time == 0)
        {
            RefreshMenu();
        }
    }
    private void OnGetStar(object obj)
    {

    }
    private void OnGetDiamon(object obj)
    {
        
    }
    private void OnRechargeSucess(object data){
        // Only recharge type 44 rebuilds the menu; every other type is ignored here.
        int type = (int)data;
        switch (type)
        {
            case 44:
                RefreshMenu();
                break;
        }
    }
    private void RefreshDiamon(object data)
    {

    }
    private void RefreshStar()
    {

    }
    /// <summary>
    /// Returns the pooled widget at index, cloning prefab and appending it when index equals
    /// list.Count. Callers walk indices upward from zero, so each missing index is exactly
    /// list.Count; a gap would make list[index] throw. New clones get zero local position and unit
    /// scale under parent, and every returned widget is activated.
    /// </summary>
    private T GetObjT<T>(List<T> list, int index, T prefab,Transform parent) where T : MonoBehaviour
    {
        if (index >= list.Count)
        {
            T item = GameObject.Instantiate<T>(prefab);
            if (parent != null)
            {
                item.transform.SetParent(parent);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
            }
            list.Add(item);
        }
        list[index].gameObject.SetActive(true);
        return list[index];
    }
    /// <summary>
    /// Sets each clone tweener's delay to the template's original delay plus the offset, so
    /// repeated refreshes don't accumulate delay. delay_list is indexed by the clone's tweener
    /// count, so clones must carry the same tweeners as the template.
    /// </summary>
    private void SetTweenDelay(UITweener[] tweens_clone,List<float> delay_list, float delay)
    {
        for (int i = 0; i < tweens_clone.Length; i++)
        {
            tweens_clone[i].delay = delay_list[i] + delay;
        }
    }
	public void RefreshMenu()
	{
		int space = 60;
		// Extra height added below the gift and diamond backgrounds.
		int boderSpace = 30; 
		//tween
		List<float> delay_list = new List<float>();
		float deltaTime = 0.1f;
		// Running top edge for the next section. Each block lowers it by that section's height.
		float Y = -80;
		giftView.transform.localPosition = new Vector3(0, Y,0);
		int giftCount = giftData.Count;
		// The template item is hidden; only clones in giftItemList are shown.
		giftView.shopItem.gameObject.SetActive(false);
		// Sorts descending by sortIndex, so the highest sortIndex is listed first.
		giftData.Sort((x,y) => {return -(x.sortIndex.CompareTo(y.sortIndex));});
		delay_list.Clear ();
		// Captures the template's own tween delays before any clone is touched, as the base values
		// for SetTweenDelay.
		UITweener[] tweens = giftView.shopItem.GetComponents<UITweener> ();
		for (int i = 0; i < tweens.Length; i++) {
			delay_list.Add (tweens[i].delay);
		}
		// Hides pooled gift items beyond giftCount that were left over from an earlier, longer
		// list.
		SetObjState<Shop_Gift_Item> (giftItemList, giftCount);
		for (int i = 0; i < giftCount; i++) {
			Shop_Gift_Item item = GetObjT<Shop_Gift_Item> (giftItemList, i, (Shop_Gift_Item)giftView.shopItem,giftView.grid.transform);
			// The stagger runs in reverse. With 3 gifts, item 0 gets 0.2 extra delay, item 1 gets
			// 0.1 and item 2 none, so the bottom item animates first.
			SetTweenDelay (item.GetComponents<UITweener> (), delay_list, deltaTime * (giftCount - i - 1));
			Shop_Config config = giftData [i];
            // isSuper == 1 selects the highlighted look: the bargain group, alternate backgrounds,
            // the super icon and the description label.
            item.group_bargain.SetActive(config.isSuper == 1);
            item.icon.spriteName = config.icon;
            item.numPriceLabel.text = giftData[i].cost.ToString();
            item.nameLabel.text = LanguageManager.GetInfoByID(config.nameIndex);
            if (config.isSuper == 1) {
                item.picBg.spriteName = "shop_005";
                item.picRoleIconBg.spriteName = "shop_007";
                item.picSuperIcon.gameObject.SetActive(true);
                item.lblSuperLabel.gameObject.SetActive(true);
                item.lblSuperLabelNum.text=LanguageManager.GetInfoByID(config.descIndex);
            } else {
                item.picBg.spriteName = "shop_004";
                item.picRoleIconBg.spriteName = "shop_006";
                item.picSuperIcon.gameObject.SetActive(false);
                item.lblSuperLabel.gameObject.SetActive(false);
            }

            // getWay 1 shows a localized point price, centered at width 160, with the money icon
            // hidden. getWay 2 shows the numeric cost, right-aligned at width 100, beside the
            // money icon. Any other value keeps the cost text set above and whatever label layout
            // the item had from its previous use.
            switch (config.getWay)
            {
                case 1:
                    Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
                    item.numPriceLabel.width = 160;
                    item.numPriceLabel.pivot = UIWidget.Pivot.Center;
                    item.numPriceLabel.transform.localPosition = new Vector3(-21,
                        item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                    item.numPriceLabel.gameObject.SetActive(true);
                    item.objMoneyIcon.SetActive(false);
                    item.numPriceLabel.text = LanguageManager.GetInfoByID(point.priceIndex);
                    break;
                case 2:
                    item.numPriceLabel.width = 100;
                    item.numPriceLabel.pivot = UIWidget.Pivot.Right;
                    item.numPriceLabel.transform.localPosition = new Vector3(0,
                        item.numPriceLabel.transform.localPosition.y, item.numPriceLabel.transform.localPosition.z);
                    item.numPriceLabel.gameObject.SetActive(true);
                    item.numPriceLabel.text = config.cost.ToString();
                    item.objMoneyIcon.SetActive(true);
                    break;
            }

            // The first reward fills the large icon slot; the remaining rewards fill the child
            // grid.
            List<Shop_Reward> shopRewards = ShopDM.GetShopRewards(config.rewardID);
            //get最终奖励(第一个物品)
            if (shopRewards.Count > 0)
            {
                Item_Award newAward = ShopDM.GetItem_AwardByID(shopRewards[0].ItemID);
                item.picFirstItemIcon.gameObject.SetActive(true);
                item.picFirstItemIcon.spriteName = newAward.icon;
                item.lblFirstItemCount.text = shopRewards[0].num.ToString();
            }
            else
            {
                item.picFirstItemIcon.gameObject.SetActive(false);
            }

            //Grid
            SetObjState<Shop_Gift_Child_Item>(item.childItemList, shopRewards.Count - 1);
            for (int j = 1; j < shopRewards.Count; j++)
            {
                // The child index is j−1 because reward 0 is already shown in the main slot.
                Shop_Gift_Child_Item shop_Gift_Child_Item = GetObjT<Shop_Gift_Child_Item>(item.childItemList, j - 1,item.childItem,item.itemGrid.transform);
                Item_Award newAward = ShopDM.GetItem_AwardByID(shopRewards[j].ItemID);
                shop_Gift_Child_Item.icon.spriteName = newAward.icon;
                shop_Gift_Child_Item.numLabel.text = shopRewards[j].num.ToString();
                if (config.isSuper == 1)
                {
                    shop_Gift_Child_Item.picBg.spriteName = "shop_008";
                }
                else {
                    shop_Gift_Child_Item.picBg.spriteName = "shop_009";
                }
            }

            // Clears the UIButton's delegate list. The click itself is wired through
            // UIEventListener by SetBtnFun.
            item.btn.onClick.Clear();
            SetBtnFun(item.btn.gameObject, OnClickShopItem, config.ID);
            
        }
        // One cell per gift plus the border. For example, 3 gifts at cellHeight 150 give a height
        // of 480.
        giftView.bg.height = (int)(giftView.grid.cellHeight * giftCount) + boderSpace;
        giftView.grid.enabled = true;
        giftView.grid.Reposition();
		giftView.gameObject.SetActive (giftCount!=0);
		// Skips past the gift block plus a 20 gap, or nothing when there are no gifts. For
		// example, 2 gifts at cellHeight 150 move Y from −80 to −400.
		Y -= giftCount == 0 ? 0:(giftCount * giftView.grid.cellHeight+20);

        diamonView.transform.localPosition = new Vector3(0, Y,0);
		int diamonCount = diamonData.Count;
		diamonView.shopItem.gameObject.SetActive(false);
		diamonData.Sort((x,y) => {return -(x.sortIndex.CompareTo(y.sortIndex));});

		//tween
		delay_list.Clear();
		// Same delay capture as the gift section, but taken from the diamond template.
		tweens = diamonView.shopItem.GetComponents<UITweener>();
		for(int i = 0; i < tweens.Length; i++)
		{
			delay_list.Add(tweens[i].delay);
		}
		SetObjState<Shop_Diamon_Item> (diamonItemList, diamonCount);
		for (int i = 0; i < diamonCount; i++) {
			Shop_Diamon_Item item = GetObjT<Shop_Diamon_Item> (diamonItemList, i, (Shop_Diamon_Item)diamonView.shopItem,diamonView.grid.transform);
            // Diamond items stagger forward: item i gets 0.1 × i extra delay, so the first one
            // animates first.
            SetTweenDelay(item.GetComponents<UITweener>(), delay_list, deltaTime * i);

			Shop_Config config = diamonData[i];
			item.icon.spriteName = config.icon;
			Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
			// Diamond prices always come from the point entry's price, formatted by
			// GetPriceLanguage.
			item.numPriceLabel.text = ShopDataModule.GetPriceLanguage(point.price);

			//get最终奖励(第一个物品)
			List<Shop_Reward> shopRewards = ShopDM.GetShopRewards(config.rewardID);
			Item_Award newAward = ShopDM.GetItem_AwardByID(shopRewards[0].ItemID);

			item.numGetLabel.text = shopRewards[0].num.ToString();

			SetBtnFun(item.btn.gameObject, OnClickShopItem, config.ID);
		}
		// Diamonds sit three per row, giving ((count−1)/3+1) rows by integer division. So 3 items
		// make 1 row and 4 make 2, and the border is added after.
		diamonView.bg.height = (int)(((diamonCount - 1) / 3 + 1) * diamonView.grid.cellHeight) + boderSpace; ;
		diamonView.grid.enabled = true;
		diamonView.grid.Reposition();
		diamonView.gameObject.SetActive (diamonCount!=0);

		// The diamond block lowers Y by a fixed 220, whatever its row count.
		Y -= 220;

		int surpriseCount = surpriseData.Count;
		int removeCount = removeData.Count;
		// surprise packs: one item each, its detail opens in SurprisViewModule
		surpriseView.transform.localPosition = new Vector3(0, Y,0);
		// Surprise items are neither sorted nor staggered.
		surpriseView.shopItem.gameObject.SetActive(false);
		SetObjState<Shop_Gift_Item> (surpriseItemList, surpriseCount);
		for (int i = 0; i < surpriseCount; i++) {
			Shop_Gift_Item item = GetObjT<Shop_Gift_Item> (surpriseItemList, i, (Shop_Gift_Item)surpriseView.shopItem,surpriseView.grid.transform);
			Shop_Config config = surpriseData [i];
			item.icon.spriteName = config.icon;
			item.nameLabel.text = LanguageManager.GetInfoByID(config.nameIndex);
			item.numPriceLabel.text = config.cost.ToString();
			item.btn.onClick.Clear();
			// Surprise items open the popup instead of buying directly.
			SetBtnFun(item.btn.gameObject, OnClickSurpriseItem, config.ID);
		}
		surpriseView.grid.enabled = true;
		surpriseView.grid.Reposition();
		surpriseView.gameObject.SetActive (surpriseCount!=0);
		removeADView.shopItem.gameObject.SetActive(false);
		// The remove-ads section is laid out only when this flag is set; otherwise its container
		// is hidden below.
		if (GameDataModule.IsShowRemoveAD()) {
		        // Surprise items sit two per row, so 3 items give ((3−1)/2+1) = 2 rows. With none,
		        // (−1)/2 truncates to 0, and one row's height is still subtracted.
		        Y -= (int) (((surpriseCount - 1) / 2 + 1) * surpriseView.grid.cellHeight);
		        removeADView.transform.localPosition = new Vector3(0, Y,0);
		        removeData.Sort((x,y) => {return -(x.sortIndex.CompareTo(y.sortIndex));});
                SetObjState<Shop_Gift_Item> (removeItemList, removeCount);
				for (int i = 0; i < removeCount; i++) {
                    Shop_Gift_Item item = GetObjT<Shop_Gift_Item> (removeItemList, i, (Shop_Gift_Item)removeADView.shopItem,removeADView.grid.transform);

                    Shop_Config config = removeData [i];
                    item.group_bargain.SetActive(config.isSuper == 1);
                    item.numPriceLabel.text = removeData[i].cost.ToString();
					switch (config.getWay)
					{
					case 1:
						Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
						item.numPriceLabel.width = 160;
						item.numPriceLabel.pivot = UIWidget.Pivot.Center;
						item.numPriceLabel.transform.localPosition = new Vector3(0,item.numPriceLabel.transform.localPosition.y,item.numPriceLabel.transform.localPosition.z);
						item.numPriceLabel.gameObject.SetActive(true);
						item.objMoneyIcon.SetActive(false);
						item.numPriceLabel.text = ShopDataModule.GetPriceLanguage(point.price);
						break;
					case 2:
						item.numPriceLabel.width = 100;
						item.numPriceLabel.transform.localPosition = new Vector3(18,item.numPriceLabel.transform.localPosition.y,item.numPriceLabel.transform.localPosition.z);
						item.numPriceLabel.pivot = UIWidget.Pivot.Right;
						item.numPriceLabel.gameObject.SetActive(true);
						item.numPriceLabel.text =config.cost.ToString();
						item.objMoneyIcon.SetActive(true);
						break;
					}

                    item.btn.onClick.Clear();
					SetBtnFun(item.btn.gameObject, OnClickShopItem, config.ID);

				}
				// No border is added here, unlike the gift and diamond backgrounds.
				removeADView.bg.height = (int)(removeADView.grid.cellHeight * removeCount);
				removeADView.grid.enabled = true;
				removeADView.grid.Reposition();
			}
		// The remove-ads section is visible only when the flag is set and at least one remove-ads
		// config exists.
		removeADView.gameObject.SetActive (GameDataModule.IsShowRemoveAD () && removeCount != 0);
		// Scrolling is enabled only once the stacked content reaches below −300.
		scrollview.enabled = Y < -300;

        // Plays the entrance tween on the first refresh made while the store is the current view
        // state. tweenEle is passed in and replaced by the returned value.
        if (!isPlayedTween && GetGameDataModule().curViewState == GameStartViewModule.ViewState.StoreView)
        {
            isPlayedTween = true;
            tweenEle = ViewTools.PlayTweenElement(tweenEle,m_gameobject.transform, TweentriggerType.NON, 0);
        }
    }
    /// <summary>
    /// Shows the first activeCount entries and hides the rest; a count of zero or less hides them
    /// all.
    /// </summary>
    void SetObjState<T>(List<T> list,int activeCount) where T:MonoBehaviour
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].gameObject.SetActive(i<activeCount);
        }
    }
    /// <summary>
    /// Assigns onClick rather than adding to it, so each refresh replaces the previous handler
    /// instead of stacking another. obj is captured per button, which is how each click carries its
    /// own config ID.
    /// </summary>
    void SetBtnFun(GameObject go, Action<object> callback, object obj)
    {
        UIEventListener.Get(go).onClick =
			delegate(GameObject g) {
                // Records the button position and calls SetFlyForType with this module's type
                // before the callback runs.
                effStartPos = go.transform.position;
				ViewTools.SetFlyForType(GetType());
                if (callback != null)
                    callback(obj);
            };
    }
    private void OnClickShopItem(object obj)
    {
        int id = (int)obj;
        // Stored even when the purchase is skipped. The purchase runs only when ShowConnectTips
        // returns false.
        selectShopConfigID = id;
		if (!ViewTools.ShowConnectTips ())
			ShopDM.BuyItem (id);
    }
    void OnClickSurpriseItem(object obj)
    {
        int id = (int)obj;
        selectShopConfigID = id;
        // The popup is opened first, then filled through SetReward with the weighted reward list
        // and the config.
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SurprisViewModule);
        Shop_Config config = ModuleManager.GetShopDataModule().GetShopConfigByID(selectShopConfigID);
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<SurprisViewModule>(ViewNames.SurprisViewModule).SetReward(ShopDM.GetWeightShopRewards(config.rewardID), config);
    }

    /// <summary>
    /// Called by the surprise popup's buy button. It buys whatever selectShopConfigID was last set
    /// to, behind the same ShowConnectTips check.
    /// </summary>
    public void BuySelectItem()
    {
		if (!ViewTools.ShowConnectTips ())
			ShopDM.BuyItem (selectShopConfigID);
    }
    public void OnLanguageChange()
    {
    }
    /// <summary>
    /// Rebuilds the whole menu so localized names, descriptions and point prices pick up the new
    /// language.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        RefreshMenu ();
    }
}
