/*
 * Shows the props pack popup, with one clickable cell per Props shop config built once in
 * ViewInit. For each config, the reward ID string is parsed and its reward's item award gives a
 * roleID, which is read as a PropType. That type picks the cell's icon and, on language change,
 * its name. Clicking a cell passes its config ID to the shop module's BuyItem. A RechargeSucess
 * event whose ID belongs to one of these configs only sends a purchase analytics message.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

// 道具礼包弹窗：商店里的道具，点击一个就购买
public class SaleToolsViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UIGrid Grid_Tools;
    private GameObject ToolsItem;

    /// <summary>
    /// cells and propTypes are filled together, so index i in both refers to the same item, and
    /// OnLanguageChange depends on that pairing.
    /// </summary>
    private List<ToolsGfitItem> cells = new List<ToolsGfitItem>();
    private List<Shop_Config> configs;
    private List<PropsDataModule.PropType> propTypes = new List<PropsDataModule.PropType>();

    public string GetName()
    {
        return ViewNames.SaleToolsViewModule;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UISaleToolsUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);

        Grid_Tools = m_gameobjectDic["Grid_Tools"].GetComponent<UIGrid>();
        ToolsItem = m_gameobjectDic["ToolsItem"];
        ToolsItem.SetActive(false);
        ViewTools.subscribeButtonEvent(m_gameobjectDic["btn_SaleTools_Close"], new EventDelegate(OnClick_Close));

        // 每个道具商品一个格子，按道具类型命名
        ShopDataModule shopDM = ModuleManager.GetShopDataModule();
        configs = shopDM.GetShopConfigs(ShopItemType.Props);
        for (int i = 0; i < configs.Count; i++)
        {
            // rewardID is a string, and int.Parse throws if it is not a number.
            Shop_Reward reward = shopDM.GetShopRewardByID(int.Parse(configs[i].rewardID));
            // The award's roleID field is read here as the prop type value.
            PropsDataModule.PropType pType = (PropsDataModule.PropType)shopDM.GetItem_AwardByID(reward.ItemID).roleID;
            GameObject item = GameObject.Instantiate(ToolsItem, Grid_Tools.transform);
            item.name = "ToolsItem_" + pType;
            item.SetActive(true);
            // The ID is copied into a per-iteration local so each click handler buys its own
            // config.
            int configID = configs[i].ID;
            UIEventListener.Get(item).onClick = (GameObject go) => { OnClick_Item(configID); };
            ToolsGfitItem cell = item.GetComponent<ToolsGfitItem>();
            cell.icon.spriteName = ViewTools.GetPropIconName(pType);
            // The number label shows the cost, and the name label is filled later by
            // OnLanguageChange.
            cell.numL.text = configs[i].cost.ToString();
            cells.Add(cell);
            propTypes.Add(pType);
        }
        Grid_Tools.Reposition();

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RechargeSucess, RechargeSucess);

        return m_gameObject;
    }

    public void ViewOpen()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Store_ItemPack_Show);
        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
    }

    public void ViewClose()
    {
    }

    void OnClick_Item(int configID)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Store_ItemPack_Tap);
        ModuleManager.GetShopDataModule().BuyItem(configID);
    }

    void RechargeSucess(object mValue)
    {
        // The event value is the bought config ID, and the cast throws if it is not an int.
        if (configs.Exists(c => c.ID == (int)mValue))
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Store_ItemPack_Buy);
        }
    }

    void OnClick_Close()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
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
        for (int i = 0; i < cells.Count; i++)
        {
            cells[i].nameL.text = ViewTools.GetPropName(propTypes[i]);
        }
    }
}
