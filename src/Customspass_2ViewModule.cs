/*
 * A purchase popup that sells a fixed bundle of three units of a prop picked on another screen.
 * ViewInit builds the prefab, wires the buy and close buttons and caches the display widgets, so
 * it must run before ViewOpen. ViewOpen reads the chosen prop from PlayerPrefs and fills in its
 * icon, description, quantity, total price and currency sprite. Buying hands the prop and quantity
 * to the shop module with a callback. Success or closing both swap this popup back to the
 * CustomspassUI view, and a failed purchase shows a prompt instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Customspass_2ViewModule : IZViewInterface, ZEventExecute
{
    private GameObject UIRoot;
    private Dictionary<string, GameObject> UIObjDic;

    /// <summary>
    /// Bundle size, used for the "x3" label, as the price multiplier and as the quantity passed to
    /// the purchase, so all three stay consistent.
    /// </summary>
    const int SaleCount = 3;
    PropsDataModule.PropType SelectedProp = PropsDataModule.PropType.NewCannon;

    UISprite Sprite_Icon;
    UILabel Label_Name;
    UILabel Label_Count;
    UISprite Sprite_CType;
    UILabel Label_CNumber;

    public string GetName()
    {
        return ViewNames.CustomspassUI_2;
    }

    public void ViewDestory()
    {
    }
    public GameObject ViewInit()
    {
        UIRoot = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UICustomspassUI_2View"));
        UIObjDic = ViewTools.collectAllGameObjects(UIRoot);
        UIObjDic["btn_BuyB"].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickBuy)));
        UIObjDic["btn_Close"].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickClose)));

        Sprite_Icon = UIObjDic["icon"].GetComponent<UISprite>();
        Label_Name = UIObjDic["title"].GetComponent<UILabel>();
        Label_Count = UIObjDic["jiesuo1"].GetComponent<UILabel>();
        Sprite_CType = UIObjDic["Sprite_CType"].GetComponent<UISprite>();
        Label_CNumber = UIObjDic["lbl_NumLabel"].GetComponent<UILabel>();
        return UIRoot;
    }

    public void ViewOpen()
    {
        // The stored int is cast straight to the enum, and a missing key reads as 0.
        SelectedProp = (PropsDataModule.PropType)PlayerPrefs.GetInt("Key_CusSelectedId");

        Sprite_Icon.spriteName = PropsDataModule.GetInstance.GetShopIcon(SelectedProp);
        Label_Name.text = PropsDataModule.GetInstance.GetShopDesc(SelectedProp);
        Label_Count.text = "x" + SaleCount.ToString();
        // The shown price is the unit price times the bundle size, so a unit price of 50 displays
        // "150".
        Label_CNumber.text = (PropsDataModule.GetInstance.GetShopCNumber(SelectedProp) * SaleCount).ToString();

        // The cost type is looked up in CostSpriteDic by key, so a cost type with no entry throws
        // KeyNotFoundException.
        Sprite_CType.spriteName = PropsDataModule.CostSpriteDic[PropsDataModule.GetInstance.GetShopCType(SelectedProp)];
    }

    public void ViewClose()
	{
    }

    public void OnClickBuy()
    {
        // The outcome arrives through the callback, not as a return value, and SelectedProp is
        // read again inside it for the failure message.
        PropsDataModule.GetInstance.BuyProp_Shop(SelectedProp, SaleCount, buySuccess =>
        {
            if (buySuccess)
            {
                // This popup is closed before the parent view is reopened, the same order
                // OnClickClose uses.
                ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
                ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI);
            }
            else
            {
                // The prompt text depends on the currency: ID 1041 for Star costs and 1040 for
                // every other cost type.
                ViewTools.ShowPromptText(LanguageManager.GetInfoByID(PropsDataModule.GetInstance.GetShopCType(SelectedProp) == PropsDataModule.CostType.Star ? 1041 : 1040));
            }
        });
    }

    public void OnClickClose()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI);
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
}
