/*
 * Shows the rewards and price of one surprise pack in a popup. ViewInit instantiates the popup
 * prefab and wires its buy and close buttons. ShopViewModule opens the popup and then calls
 * SetReward, which returns earlier reward widgets to the effect pool and spawns one widget per
 * reward. Buying is handed back to ShopViewModule.BuySelectItem, so the pack bought is the one
 * last selected there.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using KEngine;
using LocalModels.Bean;
public class SurprisViewModule : IZViewInterface ,ILanguage, ZEventExecute
{
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;
    private List<Transform> listReward = new List<Transform>();
    private UIGrid uiGrid;
    private UILabel priceLabelPoint;
    private UILabel numPriceLabel;
    public SurprisViewModule()
    {
    }
    public string GetName()
    {
        return ViewNames.SurprisViewModule;
    }
    public void ViewDestory()
    {

    }
    public GameObject ViewInit()
    {
        // A new copy of the prefab is created each time ViewInit runs.
        m_gameobject = GameObject.Instantiate<GameObject>(LoadManager.Load<GameObject>("Prefabs/UIWindow/UISurprisUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        uiGrid = m_gameobjectDic["Grid_Sp"].GetComponent<UIGrid>();
        m_gameobjectDic["btn_Buy"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Buy));
        m_gameobjectDic["btn_Close"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Close));
        priceLabelPoint = m_gameobjectDic["lbl_NumLabel_Money"].GetComponent<UILabel>();
        numPriceLabel = m_gameobjectDic["lbl_NumLabel"].GetComponent<UILabel>();
        return m_gameobject;
    }
    public void ViewOpen()
    {

    }
    public void ViewClose()
    {

    }
    /// <summary>
    /// Spawns pooled widgets under the grid and fills icon and count through the child paths
    /// Center/pic_icon and Center/lbl_num, which the pooled prefab must contain. getWay 1 shows the
    /// localized point price and getWay 2 the numeric cost, each hiding the other label. Any other
    /// value leaves both labels as they were.
    /// </summary>
    public void SetReward(List<Shop_Reward> rws,Shop_Config config)
    {
        ClearList();
        for (int i = 0; i < rws.Count; i++)
        {
            Transform tr = PoolManager.instance.poolEffect.DoSpawn(CommonDefine.UIItem_Surpris, uiGrid.transform);
            tr.localPosition = Vector3.zero;
            Item_Award award = ModuleManager.GetShopDataModule().GetItem_AwardByID(rws[i].ItemID);
            tr.Find("Center/pic_icon").GetComponent<UISprite>().spriteName = award.icon;
            tr.Find("Center/lbl_num").GetComponent<UILabel>().text = rws[i].num.ToString();
            listReward.Add(tr);
        }
        switch (config.getWay)
        {
            case 1:
                Shop_Point point = ShopDataModule.GetShopPointByID(config.pointID);
                priceLabelPoint.text = LanguageManager.GetInfoByID(point.priceIndex);
                priceLabelPoint.gameObject.SetActive(true);
                numPriceLabel.gameObject.SetActive(false);
                break;
            case 2:
                numPriceLabel.text = config.cost.ToString();
                numPriceLabel.gameObject.SetActive(true);
                priceLabelPoint.gameObject.SetActive(false);
                break;
        }
        // Requests a grid reposition, then one frame later disables and re-enables the grid
        // object, once the spawned widgets exist.
        uiGrid.repositionNow = true;
        KAsync.Start().WaitForFrames(1).Then(() =>
        {
            uiGrid.gameObject.SetActive(false);
            uiGrid.gameObject.SetActive(true);  
        });
    }
    /// <summary>
    /// Returns every non-null widget to the pool, nulls its slot, then empties the list.
    /// </summary>
    void ClearList()
    {
        for (int i = 0; i < listReward.Count; i++)
        {
            if (listReward[i] != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(listReward[i]);
                listReward[i] = null;
            }
        }
        listReward.Clear();
    }
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
    /// <summary>
    /// 消息监听里统一，收到消息，执行，的方法
    /// </summary>
    /// <param name="eventObject"></param>
    public void OperateEvent(ZEventData eventObject)
    {
    }
    void OnClick_Buy()
    {
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ShopViewModule>(ViewNames.ShopUI).BuySelectItem();
    }
    void OnClick_Close()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.SurprisViewModule);
    }
    public void OnLanguageChange()
    {
    }
    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
