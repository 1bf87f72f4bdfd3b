/*
 * Pre-level window where the player picks props before starting a level. Show stores the level in
 * a static field and opens the view, but only when the play view is not open. ViewInit collects
 * every CustomspassItem in the prefab. ViewOpen refreshes them and, when a tutorial starts for
 * this level, runs a chain of coroutines that flies a copy of the target item into its slot. It
 * then shows either crowns or items and replays the opening tweens. Ready and Close tell each item
 * whether to apply its star cost, close the view and call CallBack with true or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CustomspassViewModule : IZViewInterface, ITutorialView, ZEventExecute
{

    /// <summary>
    /// Does nothing while PLAY_VIEW is open. levelID is set before OpenView because ViewOpen reads
    /// it.
    /// </summary>
    public static void Show(System.Action<bool> callBack, int levelID)
    {
        if (!ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.PLAY_VIEW))
        {
            CustomspassViewModule.levelID = levelID;
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI);
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<CustomspassViewModule>(ViewNames.CustomspassUI).CallBack = callBack;
        }
    }

    #region 参数.
    /// <summary>
    /// Static, so it holds the level of the latest Show call across openings.
    /// </summary>
    public static int levelID;

    /// <summary>
    /// Window root exposed through the tutorial view interface.
    /// </summary>
    public GameObject ViewRootObj
    {
        get { return this.UIRoot; }
    }
    public GameObject UIRoot;
    private Dictionary<string, GameObject> UIObjDic;

    private UILabel Label_Title;
    private UILabel Label_ItemName;

    private CustomspassItem groupItem1;
    private CustomspassItem groupItem2;
    private CustomspassItem groupItem3;

    private GameObject groupItem;                   // 未获得皇冠界面.
    private GameObject groupCrown;                  // 获得皇冠界面.

    /// <summary>
    /// 点击了对应关卡道具好是否可以开始游戏回调.
    /// </summary>
    public System.Action<bool> CallBack;



    #endregion

    public string GetName()
    {
        return ViewNames.CustomspassUI;
    }

    public void ViewDestory()
    {

    }

    /// <summary>
    /// Filled once in ViewInit with every prop item found in the prefab; all refresh, cost and
    /// color passes loop over it.
    /// </summary>
    private List<CustomspassItem> PropList = new List<CustomspassItem>();
    private List<UITweener> UITweenList = new List<UITweener>();
    private string ItemNameNormal = string.Empty;
    private string TitleNormal = string.Empty;

    /// <summary>
    /// Crown slots in display order; RefreshCrown turns on the first N for a level with N crowns.
    /// </summary>
    private CrownItem[] crownItemArray = new CrownItem[3];

    public GameObject ViewInit()
    {

        UIRoot = MonoBehaviour.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UICustomspassView"));
        UIObjDic = ViewTools.collectAllGameObjects(UIRoot);

        // Scans every named child; the Contains check keeps each item in the list only once.
        foreach (var item in UIObjDic.Values)
        {
            CustomspassItem propItem = item.GetComponent<CustomspassItem>();
            if (propItem != null && (!PropList.Contains(propItem)))
            {
                PropList.Add(propItem);
            }
        }

        // 是否获得皇冠判断.
        groupItem = UIObjDic["BG"];
        groupCrown = UIObjDic["GroupCrown"];

        // 三件道具
        groupItem1 = UIObjDic["GroupItem1"].GetComponent<CustomspassItem>();
        groupItem2 = UIObjDic["GroupItem2"].GetComponent<CustomspassItem>();
        groupItem3 = UIObjDic["GroupItem3"].GetComponent<CustomspassItem>();

        // 三颗皇冠.
        crownItemArray[0] = UIObjDic["CrownItem1"].GetComponent<CrownItem>();
        crownItemArray[1] = UIObjDic["CrownItem2"].GetComponent<CrownItem>();
        crownItemArray[2] = UIObjDic["CrownItem3"].GetComponent<CrownItem>();

        UIObjDic["btn_BuyB"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickReady));
        UIObjDic["btn_Close"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickClose));

        // Every tweener under the root is cached so ViewOpen can replay them on each opening.
        UITweenList = UIRoot.GetComponentsInChildren<UITweener>().KToList();

        Label_Title = UIObjDic["Container_LimitGift_Text"].GetComponent<UILabel>();
        // Both label texts are kept as templates: the title's "XXXX" is replaced with the level,
        // and SetItemName restores the item name.
        TitleNormal = Label_Title.text;
        Label_ItemName = UIObjDic["ItemName"].GetComponent<UILabel>();
        ItemNameNormal = Label_ItemName.text;

        return this.UIRoot;
    }

    public void ViewOpen()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, On_refreshGold);
        // pointTo功能.
        if (TutorialManager.instance.startTutorialByLevel(levelID, TutorialManager.ViewType.CustomspassViewModule))
        {
            // Refreshes the items before the tutorial search, so the target item's state is
            // current when it is hidden.
            RefreshItem();
            int itemCount;
            // Finds the item named by the first tutorial step's PointToObjName, hides it and tops
            // up its prop count. For example, if the step needs 3 and the player has 1,
            // SetPropCount gets 2.
            for (int i = 0; i < PropList.Count; i++)
            {
                if (PropList[i].gameObject.name == TutorialManager.instance.GetTutorialItem.stepList[0].PointToObjName)
                {
                    pointToItem = PropList[i];
                    pointToItem.gameObject.SetActive(false);

                    itemCount = ModuleManager.GetPropsDataModule().GetPropCount(pointToItem.PType);
                    if (itemCount < TutorialManager.instance.GetTutorialItem.itemCount)
                    {
                        ModuleManager.GetPropsDataModule().SetPropCount(pointToItem.PType, TutorialManager.instance.GetTutorialItem.itemCount - itemCount);
                    }
                    break;
                }
            }
            // The mask goes up first; the fly-in animation starts from a coroutine afterwards.
            TutorialManager.instance.getTutorialView().showMask();
            ZCoroutineController.CoroutineInit(ZCoroutineType.Tutorial, YieldOpenTutorialView());
        }
        else
        {
            RefreshItem();
        }

        // Crown mode shows the crown group and hides the prop items; otherwise only the items are
        // shown.
        if (GameLauncher.instance.isOpenCrown)
        {
            groupCrown.SetActive(true);
            groupItem.SetActive(false);
            RefreshCrown();
        }
        else
        {
            groupItem.SetActive(true);
            groupCrown.SetActive(false);
        }
        foreach (var item in UITweenList)
        {
            // 只播放非对碰环节的动画.
            if (item.triggerGroup != 10 && item.triggerGroup != 11)
            {
                // Tweeners in trigger groups 10 and 11 are left alone; the rest are forced to play
                // once from the start.
                item.style = UITweener.Style.Once;
                item.ResetToBeginning();
                item.PlayForward();
            }
        }
        // A title template containing "XXXX" shows the level number; for example, levelID 12
        // replaces "XXXX" with "12".
        Label_Title.text = TitleNormal.Replace("XXXX", levelID.ToString());

        // Shows the collider view for 0.25 seconds so taps made during the opening animation do
        // not reach the buttons.
        ZCoroutineController.CoroutineInit(ZCoroutineType.OnShowCustom, OnYieldClick());
    }


    private void RefreshCrown()
    {
        // Reads the crown count from the pref key "Level_Crown_Count" plus the level id, turns all
        // three slots off, then turns on the first crownCount. For example, a count of 2 lights
        // slots 0 and 1. The count must not exceed 3, the array length.
        int crownCount = ModulePrefs.GetInt("Level_Crown_Count" + levelID, 0);
        for (int i = 0; i < crownItemArray.Length; i++)
        {
            crownItemArray[i].SetItemActivity(false, ModuleManager.GetLevelDataModule().GetLevelDataElement(ModuleManager.GetLevelDataModule().curChapter, levelID).data);
        }
        for (int i = 0; i < crownCount; i++)
        {
            crownItemArray[i].SetItemActivity(true, ModuleManager.GetLevelDataModule().GetLevelDataElement(ModuleManager.GetLevelDataModule().curChapter, levelID).data);
        }

    }

    /// <summary>
    /// 界面打开点击拦截效果.
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator OnYieldClick()
    {
        ColliderViewModule.Show();
        yield return new WaitForSeconds(0.25f);
        ColliderViewModule.Hide();
    }


    /// <summary>
    /// 开启pointTo功能.
    /// </summary>
    private System.Collections.IEnumerator YieldOpenTutorialView()
    {
        // After 0.8 seconds, a copy of the hidden target item is made under the same parent at the
        // step's start position. It is put on layer 13 with a panel depth one above the tutorial
        // view, so it draws over the mask, and it starts at scale zero.
        yield return new WaitForSeconds(0.8f);
        GameObject itemCopy = GameObject.Instantiate(pointToItem.gameObject, pointToItem.transform.parent);
        itemCopy.SetActive(true);
        itemCopy.transform.localPosition = TutorialManager.instance.GetTutorialItem.stepList[0].itemStartPos;
        UIPanel panel = itemCopy.GetComponent<UIPanel>();
        itemCopy.gameObject.layer = 13;
        panel.depth = TutorialManager.instance.getTutorialView().mGameObject.GetComponent<UIPanel>().depth + 1;
        itemCopy.SetActive(true);
        itemCopy.transform.localScale = Vector3.zero;

        // The original's icon and check are hidden while the copy animates. Removing the copy's
        // CustomspassItem leaves it as a plain visual.
        pointToItem.Sprite_Icon.gameObject.SetActive(false);
        pointToItem.Sprite_Check.gameObject.SetActive(false);
        MonoBehaviour.Destroy(itemCopy.GetComponent<CustomspassItem>());

        #region scale动画.
        // Scales the copy from zero to full size over 0.3 seconds, then hands it to
        // YieldScaleTweenEnd.
        TweenScale tween = itemCopy.GetComponent<TweenScale>();
        if (tween == null)
        {
            tween = itemCopy.AddComponent<TweenScale>();
        }
        tween.from = Vector3.zero;
        tween.to = new Vector3(1, 1, 1);
        tween.duration = 0.3f;
        tween.animationCurve = TutorialManager.instance.scaleAnimation;
        tween.PlayForward();
        #endregion
        ZCoroutineController.CoroutineInit(ZCoroutineType.Tutorial, YieldScaleTweenEnd(itemCopy));
    }

    private System.Collections.IEnumerator YieldScaleTween(GameObject itemCopy)
    {
        yield return new WaitForSeconds(0.4f);

        #region scale动画.
        TweenScale tween = itemCopy.GetComponent<TweenScale>();
        if (tween == null)
        {
            tween = itemCopy.AddComponent<TweenScale>();
        }
        tween.from = Vector3.zero;
        tween.to = new Vector3(1, 1, 1);
        tween.duration = 0.2f;
        tween.animationCurve = TutorialManager.instance.scaleAnimation;
        tween.PlayForward();
        #endregion
        ZCoroutineController.CoroutineInit(ZCoroutineType.Tutorial, YieldScaleTweenEnd(itemCopy));
    }

    private System.Collections.IEnumerator YieldScaleTweenEnd(GameObject itemCopy)
    {
        // After 1.2 seconds, moves the copy to the original's local position; both share a parent,
        // so the coordinates match. The move lasts the step's itemMoveTweenTime.
        yield return new WaitForSeconds(1.2f);
        TweenPosition tween = itemCopy.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = itemCopy.AddComponent<TweenPosition>();
        }
        tween.from = itemCopy.transform.localPosition;
        tween.to = pointToItem.transform.localPosition;
        tween.duration = TutorialManager.instance.GetTutorialItem.stepList[0].itemMoveTweenTime;
        tween.animationCurve = TutorialManager.instance.posAnimation;
        tween.PlayForward();
        ZCoroutineController.CoroutineInit(ZCoroutineType.Tutorial, YieldMoveTweenEnd(itemCopy));
    }

    private System.Collections.IEnumerator YieldMoveTweenEnd(GameObject itemCopy)
    {
        // Waits for the move to finish, then shows the original, destroys the copy, starts the
        // tutorial steps, restores the icon and check, and refreshes all items.
        yield return new WaitForSeconds(TutorialManager.instance.GetTutorialItem.stepList[0].itemMoveTweenTime);
        pointToItem.gameObject.SetActive(true);
        MonoBehaviour.Destroy(itemCopy);
        TutorialManager.instance.getTutorialView().StartTutorial(null);

        pointToItem.Sprite_Icon.gameObject.SetActive(true);
        pointToItem.Sprite_Check.gameObject.SetActive(true);
        RefreshItem();
    }


    private CustomspassItem pointToItem;
    public static bool isCostStarUseTools = true;
    /// <summary>
    /// 道具刷新.
    /// </summary>
    public void RefreshItem()
    {
        // Re-initialises every collected prop item.
        foreach (var item in PropList)
        {
            item.Init();
        }
    }






    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshStar, On_refreshGold);
    }

    /// <summary>
    /// 设置道具说明.
    /// </summary>
    /// <param name="name"></param>
    public void SetItemName(string name, bool normal)
    {
        // With normal set to true, the prefab's item-name text is restored and name is ignored.
        Label_ItemName.text = normal ? ItemNameNormal : name;
    }

    /// <summary>
    /// 预开始.
    /// </summary>
    public void OnClickReady()
    {
        // Each item applies its star cost with true before the view closes, and the caller learns
        // through CallBack(true) that the level may start.
        foreach (var PropItem in PropList)
        {
            PropItem.ToCheckStarCost(true);
        }

        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());

        if (CallBack != null)
        {
            CallBack(true);
        }
    }

    public void OnClickClose()
    {
        // Each item is told false instead, and the caller gets CallBack(false).
        foreach (var PropItem in PropList)
        {
            PropItem.ToCheckStarCost(false);
        }
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        if (CallBack != null)
        {
            CallBack(false);
        }
    }

    public void OperateEvent(ZEventData eventObject)
    {

    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    /// <summary>
    /// On the star refresh event, each item re-checks its gold color.
    /// </summary>
    private void On_refreshGold(object o)
    {
        foreach (var item in PropList)
        {
            item.CheckGoldColor();
        }
    }
}
