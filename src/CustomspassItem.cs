/*
 * One prop slot on the level-prepare screen. Init reads the lock state, icon and price from
 * PropsDataModule, and it unselects the prop when it is locked or none is owned. A tap toggles the
 * selection, buying one first when none is owned and the balance covers the price. RefreshState
 * then redraws the count, the price and the check mark. The add button stores the prop type and
 * swaps to the buy-three view.
 */
using UnityEngine;

// 关卡准备界面的道具格子：点击选中/取消，没有道具时选中即扣星星（或钻石）买一个
public class CustomspassItem : MonoBehaviour
{
    public PropsDataModule.PropType PType = PropsDataModule.PropType.NewCannon;
    public UISprite Sprite_Icon;
    public UISprite Sprite_Check;          //选中标记
    public UILabel Label_Count;            //拥有数量
    public UISprite Sprite_CType;          //价格货币
    public UILabel Label_CNumber;          //价格
    public GameObject lockObj;             //未解锁
    public GameObject btn_Add;             //购买3个

    private bool isLocked = false;

    private void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
        UIEventListener.Get(btn_Add).onClick = OnClickAdd;
    }

    PropsDataModule PropsDM
    {
        get { return PropsDataModule.GetInstance; }
    }

    public void Init()
    {
        // The prop unlocks with the level that GameDefine.KVP_Props maps it to.
        isLocked = !ModuleManager.GetLevelDataModule().IsUnLockLevel(GameDefine.KVP_Props[PType]);
        lockObj.SetActive(isLocked);
        btn_Add.SetActive(!isLocked);
        Sprite_Icon.spriteName = PropsDM.GetShopIcon(PType);
        Sprite_CType.spriteName = PropsDataModule.CostSpriteDic[PropsDM.GetShopCType(PType)];
        Label_CNumber.text = PropsDM.GetShopCNumber(PType).ToString();
        if (isLocked || PropsDM.GetPropCount(PType) <= 0)
        {
            PropsDM.CheckProp(PType, false);
        }
        RefreshState();
    }

    void RefreshState()
    {
        int count = PropsDM.GetPropCount(PType);
        Label_Count.text = "x" + count;
        // The count shows while props are owned, and the price sprite shows when none are; both
        // are hidden while the slot is locked.
        Label_Count.gameObject.SetActive(count > 0 && !isLocked);
        Sprite_CType.gameObject.SetActive(count <= 0 && !isLocked);
        Sprite_Check.gameObject.SetActive(PropsDM.IsCheckProp(PType));
        CheckGoldColor();
    }

    void OnClickItem(GameObject go)
    {
        if (isLocked)
        {
            return;
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        // This is read before the change, so SetItemName below receives the state from before the
        // tap.
        bool selected = PropsDM.IsCheckProp(PType);
        if (selected)
        {
            PropsDM.CheckProp(PType, false);
        }
        else if (PropsDM.GetPropCount(PType) > 0)
        {
            PropsDM.CheckProp(PType, true);
        }
        else if (IsEnoughCost())
        {
            // the star cost: one is bought now and chosen
            PropsDM.BuyProp_Shop(PType, 1, (bool succ) =>
            {
                PropsDM.CheckProp(PType, succ);
            });
        }
        else
        {
            // The missing-currency prompt depends on the price type: text 1041 for stars, 1040
            // otherwise.
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(PropsDM.GetShopCType(PType) == PropsDataModule.CostType.Star ? 1041 : 1040));
        }
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).SetItemName(PropsDM.GetShopDesc(PType), selected);
        RefreshState();

        // the prop tutorial points at this item: choosing it ends the step
        if (TutorialManager.instance.GetTutorialItem != null && TutorialManager.instance.GetTutorialItem.view == TutorialManager.ViewType.CustomspassViewModule
            && gameObject.name == TutorialManager.instance.GetTutorialItem.stepList[0].PointToObjName)
        {
            TutorialManager.instance.getTutorialView().StartTutorial(null);
        }
    }

    /// <summary>
    /// 打开购买3个道具的界面
    /// </summary>
    void OnClickAdd(GameObject go)
    {
        // The prop type is saved under Key_CusSelectedId before the prepare view closes and the
        // buy-three view opens.
        PlayerPrefs.SetInt("Key_CusSelectedId", (int)PType);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.CustomspassUI);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI_2);
    }

    bool IsEnoughCost()
    {
        // Star-priced props compare against StarCount, and the others against the diamond balance.
        // A price of 30 with 25 stars is not enough.
        int balance = PropsDM.GetShopCType(PType) == PropsDataModule.CostType.Star ? PropsDM.GetGameDataModule.StarCount : PropsDM.GetGameDataModule.GetDiamond();
        return balance >= PropsDM.GetShopCNumber(PType);
    }

    /// <summary>
    /// 开始游戏（true）时保留选中，关闭（false）时取消选中；买下的道具留着
    /// </summary>
    public void ToCheckStarCost(bool confirm)
    {
        if (!confirm)
        {
            PropsDM.CheckProp(PType, false);
        }
    }

    /// <summary>
    /// 钱不够时价格显示红色
    /// </summary>
    public void CheckGoldColor()
    {
        Label_CNumber.color = IsEnoughCost() ? Color.white : Color.red;
    }
}
