using UnityEngine;

// 关卡准备界面的道具格子：点击选中/取消，没有道具时选中后开始游戏才扣星星（或钻石）买一个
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

    /// <summary>
    /// 选中了但还没有道具，开始游戏时要花费
    /// </summary>
    private bool isCostPending = false;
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
        isCostPending = false;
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
        Label_Count.gameObject.SetActive(count > 0 && !isLocked);
        Sprite_CType.gameObject.SetActive(count <= 0 && !isLocked);
        Sprite_Check.gameObject.SetActive(PropsDM.IsCheckProp(PType) || isCostPending);
        CheckGoldColor();
    }

    void OnClickItem(GameObject go)
    {
        if (isLocked)
        {
            return;
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        bool selected = PropsDM.IsCheckProp(PType) || isCostPending;
        if (selected)
        {
            PropsDM.CheckProp(PType, false);
            isCostPending = false;
        }
        else if (PropsDM.GetPropCount(PType) > 0)
        {
            PropsDM.CheckProp(PType, true);
        }
        else if (IsEnoughCost())
        {
            isCostPending = true;
        }
        else
        {
            ViewTools.ShowPromptText(LanguageManager.GetInfoByID(PropsDM.GetShopCType(PType) == PropsDataModule.CostType.Star ? 1041 : 1040));
        }
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).SetItemName(PropsDM.GetShopDesc(PType), selected);
        RefreshState();
    }

    /// <summary>
    /// 打开购买3个道具的界面
    /// </summary>
    void OnClickAdd(GameObject go)
    {
        PlayerPrefs.SetInt("Key_CusSelectedId", (int)PType);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.CustomspassUI);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI_2);
    }

    bool IsEnoughCost()
    {
        int balance = PropsDM.GetShopCType(PType) == PropsDataModule.CostType.Star ? PropsDM.GetGameDataModule.StarCount : PropsDM.GetGameDataModule.GetDiamond();
        return balance >= PropsDM.GetShopCNumber(PType);
    }

    /// <summary>
    /// 开始游戏（true）时花费并选中，关闭（false）时取消选中
    /// </summary>
    public void ToCheckStarCost(bool confirm)
    {
        if (!confirm)
        {
            PropsDM.CheckProp(PType, false);
        }
        else if (isCostPending)
        {
            PropsDM.BuyProp_Shop(PType, 1, (bool succ) =>
            {
                PropsDM.CheckProp(PType, succ);
            });
        }
        isCostPending = false;
    }

    /// <summary>
    /// 钱不够时价格显示红色
    /// </summary>
    public void CheckGoldColor()
    {
        Label_CNumber.color = IsEnoughCost() ? Color.white : Color.red;
    }
}
