/*
 * Runs the chest-opening window: the caller sets the static fields first, then the view opens.
 * ViewOpen picks the chest art and the reward list, saves the list through BoxDataModule when
 * isSaveReward is set, and resets the reveal state. Each click on the chest reveals the next
 * reward until the list is exhausted, then swaps in the close button. ViewClose puts every static
 * back to its default, so the next opening starts from a known state. ViewInit must run before
 * ViewOpen, because it fills the UI fields.
 */
using System.Collections.Generic;
using UnityEngine;

// 开宝箱界面：点击宝箱打开，逐个显示物品
public class OpenBoxViewModule : IZViewInterface, ZEventExecute
{
    /// <summary>
    /// 宝箱里的物品；普通宝箱打开时按 BoxDataModule.showBoxID 生成
    /// </summary>
    public static List<BoxReward> rewards;
    /// <summary>
    /// 是否发放奖励
    /// </summary>
    public static bool isSaveReward = true;
    /// <summary>
    /// 关卡宝箱（奖励由调用者给出）
    /// </summary>
    public static bool isLevelBox = false;
    /// <summary>
    /// 关卡宝箱图标
    /// </summary>
    public static string boxIcon;

    private GameObject m_gameObject;
    /// <summary>
    /// Child objects of the prefab keyed by name; a name missing below throws KeyNotFoundException
    /// in ViewInit.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UISprite pic_Box;
    private UILabel lbl_BoxName;
    private UILabel lbl_Left;
    private GameObject btn_OpenBox;
    private GameObject btn_Close;
    private GameObject Group_Item;
    private UISprite pic_ItemIcon;
    private UILabel lbl_ItemName;
    private UILabel lbl_ItemNum;

    /// <summary>
    /// 已显示的物品个数
    /// </summary>
    private int showIndex;

    /// <summary>
    /// Looks the module up again on every access, so it reads its current state each time.
    /// </summary>
    BoxDataModule BoxDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule); }
    }

    public string GetName()
    {
        return ViewNames.OPENBOX_VIEW;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIOpenBoxUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);

        pic_Box = m_gameobjectDic["pic_Box"].GetComponent<UISprite>();
        lbl_BoxName = m_gameobjectDic["lbl_BoxName"].GetComponent<UILabel>();
        lbl_Left = m_gameobjectDic["lbl_Left"].GetComponent<UILabel>();
        btn_OpenBox = m_gameobjectDic["btn_OpenBox"];
        btn_Close = m_gameobjectDic["btn_OpenBox_Close"];
        Group_Item = m_gameobjectDic["Group_Item"];
        pic_ItemIcon = m_gameobjectDic["pic_ItemIcon"].GetComponent<UISprite>();
        lbl_ItemName = m_gameobjectDic["lbl_ItemName"].GetComponent<UILabel>();
        lbl_ItemNum = m_gameobjectDic["lbl_ItemNum"].GetComponent<UILabel>();

        ViewTools.subscribeButtonEvent(btn_OpenBox, new EventDelegate(OnClick_OpenBox));
        ViewTools.subscribeButtonEvent(btn_Close, new EventDelegate(OnClick_Close));

        return m_gameObject;
    }

    public void ViewOpen()
    {
        if (isLevelBox)
        {
            pic_Box.spriteName = boxIcon;
            lbl_BoxName.text = string.Empty;
        }
        else
        {
            // 调试键 B 打开时没有指定宝箱，用1号宝箱
            if (BoxDM.showBoxID == 0)
            {
                BoxDM.showBoxID = 1;
            }
            LocalModels.Bean.Box_Sheet1 box = BoxDM.GetBoxElementByID(BoxDM.showBoxID);
            pic_Box.spriteName = box.icon;
            lbl_BoxName.text = LanguageManager.GetInfoByID(box.nameIndex);
            // With isSaveReward true, any list the caller set is replaced by GetBoxReward. With it
            // false, a preset list is shown unchanged, and a new one is fetched only if none was
            // given.
            if (isSaveReward || rewards == null)
            {
                rewards = BoxDM.GetBoxReward(BoxDM.showBoxID);
            }
        }
        // This also runs for level boxes, so it saves the caller's list. In that case rewards must
        // be set before opening, because rewards.Count is read below.
        if (isSaveReward)
        {
            BoxDM.SaveBoxRewarData(rewards);
        }

        // Every opening restarts from the first item with the item panel hidden and only the open
        // button shown.
        showIndex = 0;
        Group_Item.SetActive(false);
        btn_OpenBox.SetActive(true);
        btn_Close.SetActive(false);
        lbl_Left.text = rewards.Count.ToString();
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/chest_loop_02", 1f);
    }

    /// <summary>
    /// 点击宝箱：打开并显示下一个物品
    /// </summary>
    void OnClick_OpenBox()
    {
        if (showIndex == 0)
        {
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/huge_magical_chest_tap_01_sound", 1f);
        }
        BoxReward reward = rewards[showIndex];
        Group_Item.SetActive(true);
        pic_ItemIcon.spriteName = BoxDM.GetItemIconName(reward.itemID);
        lbl_ItemName.text = BoxDM.GetItemName(reward.itemID);
        lbl_ItemNum.text = "x" + reward.num;
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/grab_card_01", 1f);

        showIndex++;
        lbl_Left.text = (rewards.Count - showIndex).ToString();
        // With 3 rewards, the third click leaves showIndex at 3 and the counter at 0, so the open
        // button hides and the close button shows; no later click can index past the list.
        if (showIndex >= rewards.Count)
        {
            btn_OpenBox.SetActive(false);
            btn_Close.SetActive(true);
        }
    }

    void OnClick_Close()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }

    /// <summary>
    /// Resetting the statics here means a later plain chest opening regenerates and saves rewards
    /// instead of reusing this list.
    /// </summary>
    public void ViewClose()
    {
        rewards = null;
        isSaveReward = true;
        isLevelBox = false;
        boxIcon = null;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
}
