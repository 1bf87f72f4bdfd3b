/*
 * Runs the home-page limited gift popup. The current gift is a HomePageDataSturct node, found from
 * a node key kept in ModulePrefs that defaults to 1. That node's id is the shop config whose
 * rewards, title, description and price are shown. ViewOpen rebuilds the reward rows each time,
 * and a timer event writes the countdown. A RechargeSucess event for the current node's id moves
 * the stored key to the node's yesNode and closes the popup, so the next opening shows the
 * following gift.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

// 首页限时礼包：当前礼包是 HomePageDataSturct 树上的节点（买了就走“买”分支），显示内容、价格、倒计时，购买
public class SaleViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    /// <summary>
    /// 当前礼包在树上的节点
    /// </summary>
    const string Prefs_HomepageGift_NodeKey = "Prefs_HomepageGift_NodeKey";

    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UILabel lbl_Title;
    private UILabel lbl_Desc;
    private UILabel lbl_Price;
    private UILabel lbl_Time;
    private UIGrid Grid_Reward;
    private GameObject Sale_RewardItem;

    private List<GameObject> items = new List<GameObject>();
    /// <summary>
    /// This is set in ViewOpen, and OnLanguageChange returns early while it is null, so a language
    /// event before the first opening changes nothing.
    /// </summary>
    private Shop_Config curConfig;

    public string GetName()
    {
        return ViewNames.SaleViewModule;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        // The node tree is filled only while its dictionary is empty, so later openings reuse it.
        if (HomePageDataSturct.dic.Count == 0)
        {
            HomePageDataSturct.Init();
        }

        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UISaleUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);

        lbl_Title = m_gameobjectDic["lbl_Sale_Title"].GetComponent<UILabel>();
        lbl_Desc = m_gameobjectDic["lbl_Sale_Desc"].GetComponent<UILabel>();
        lbl_Price = m_gameobjectDic["lbl_Sale_Price"].GetComponent<UILabel>();
        lbl_Time = m_gameobjectDic["lbl_Sale_Time"].GetComponent<UILabel>();
        Grid_Reward = m_gameobjectDic["Grid_Reward"].GetComponent<UIGrid>();
        Sale_RewardItem = m_gameobjectDic["Sale_RewardItem"];
        Sale_RewardItem.SetActive(false);

        ViewTools.subscribeButtonEvent(m_gameobjectDic["btn_Sale_Buy"], new EventDelegate(OnClick_Buy));
        ViewTools.subscribeButtonEvent(m_gameobjectDic["btn_Sale_Close"], new EventDelegate(OnClick_Close));

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, RechargeSucess);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_HomepageGiftLimitTImer, On_HomepageGiftLimitTImer);

        return m_gameObject;
    }

    HomePageDataSturct.Node CurNode
    {
        // This is read from prefs on every access, so a key written by MoveToNode takes effect at
        // once; with no saved key, the node with key 1 is used.
        get { return HomePageDataSturct.GetNode(ModulePrefs.GetInt(Prefs_HomepageGift_NodeKey, 1)); }
    }

    public void ViewOpen()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Store_StarterPack_Show);
        // The config lookup uses the node's id, which is also the value RechargeSucess compares
        // against.
        curConfig = ModuleManager.GetShopDataModule().GetShopConfigByID(CurNode.id);

        // Old reward rows are destroyed so that reopening does not stack a second set.
        for (int i = 0; i < items.Count; i++)
        {
            GameObject.Destroy(items[i]);
        }
        items.Clear();
        List<Shop_Reward> rewards = ModuleManager.GetShopDataModule().GetShopRewards(curConfig.rewardID);
        for (int i = 0; i < rewards.Count; i++)
        {
            Item_Award award = ModuleManager.GetShopDataModule().GetItem_AwardByID(rewards[i].ItemID);
            GameObject item = GameObject.Instantiate(Sale_RewardItem, Grid_Reward.transform);
            item.name = "Sale_RewardItem_" + (i + 1);
            item.SetActive(true);
            ToolsGfitItem cell = item.GetComponent<ToolsGfitItem>();
            cell.icon.spriteName = award.icon;
            cell.nameL.text = LanguageManager.GetInfoByID(award.nameIndex);
            // The count is shown with an x in front, for example x3.
            cell.numL.text = "x" + rewards[i].num;
            items.Add(item);
        }
        Grid_Reward.Reposition();

        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
        // The countdown text stays empty until the next timer event arrives.
        lbl_Time.text = string.Empty;
    }

    public void ViewClose()
    {
    }

    void OnClick_Buy()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Store_StarterPack_Buy);
        // Buying goes ahead only when ShowConnectTips returns false.
        if (!ViewTools.ShowConnectTips())
        {
            ModuleManager.GetShopDataModule().BuyItem(curConfig.ID);
        }
    }

    void OnClick_Close()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }

    /// <summary>
    /// 买了当前礼包：走树的“买”分支，关闭
    /// </summary>
    void RechargeSucess(object mValue)
    {
        HomePageDataSturct.Node node = CurNode;
        // Only a purchase of the current gift moves the tree on, and other shop purchases are
        // ignored.
        if ((int)mValue != node.id)
        {
            return;
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.Store_StarterPack);
        // yesNode may be null, in which case the stored key stays the same but the popup still
        // closes.
        MoveToNode(node.yesNode);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    void On_HomepageGiftLimitTImer(object mValue)
    {
        int secs = (int)mValue;
        // Splits seconds into hours, minutes and seconds with at least two digits each, so 3725
        // gives 01:02:05.
        lbl_Time.text = string.Format("{0:D2}:{1:D2}:{2:D2}", secs / 3600, secs / 60 % 60, secs % 60);
    }

    void MoveToNode(HomePageDataSturct.Node node)
    {
        if (node == null)
        {
            return;
        }
        // Keys 19 and 20 first reset part of the tree through RestN_A or RestN_B, and then the key
        // is saved.
        if (node.key == 19)
        {
            HomePageDataSturct.RestN_A();
        }
        else if (node.key == 20)
        {
            HomePageDataSturct.RestN_B();
        }
        ModulePrefs.SetInt(Prefs_HomepageGift_NodeKey, node.key);
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                OnLanguageChange((LanguageType)eventObject.m_eventObject);
                break;
        }
    }

    public void OnLanguageChange(LanguageType languageType)
    {
        if (curConfig == null)
        {
            return;
        }
        lbl_Title.text = LanguageManager.GetInfoByID(curConfig.nameIndex);
        lbl_Desc.text = LanguageManager.GetInfoByID(curConfig.descIndex);
        // A getWay of 1 shows the price text found through the shop point's priceIndex, and any
        // other value shows the numeric cost.
        if (curConfig.getWay == 1)
        {
            lbl_Price.text = LanguageManager.GetInfoByID(ShopDataModule.GetShopPointByID(curConfig.pointID).priceIndex);
        }
        else
        {
            lbl_Price.text = curConfig.cost.ToString();
        }
    }
}
