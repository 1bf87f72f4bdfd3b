/*
 * Shows a short popup of up to three reward icons that follows a target object. The caller sets
 * the static Target and Rewards before calling Show. ViewOpen starts two coroutines: one keeps the
 * container above Target, fades it in, fades it out during the last second, and closes after three
 * seconds. The other closes the popup as soon as the UI selection leaves the container while no
 * drag is active. ViewClose stops both coroutines and resets the container's position.
 */
using System.Collections;
using System.Collections.Generic;
using KEngine;
using UnityEngine;

// 关卡开宝箱界面
public class LevelBoxViewModule : IZViewInterface, ZEventExecute  {

    private GameObject UIRoot;
    private Dictionary<string, GameObject> UIObjDic;

    private UIGrid Grid_ItemList;
    private GameObject UIContainerObj;
    private UIAtlas Atlas_Common;
    private UIAtlas Atlas_Role;

    private List<UIBoxItem> ItemList = new List<UIBoxItem>();

    /// <summary>
    /// Show调动接口
    /// </summary>
    public static void Show()
    {
        // Closing before opening makes ViewOpen run again with the current Target and Rewards,
        // which restarts both timers.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LevelBoxUI);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.LevelBoxUI);
    }

    /// <summary>
    /// Read by ViewOpen and OnYieldClose; OnYieldClose reads Target every frame, so it must stay
    /// set while the popup is open.
    /// </summary>
    public static GameObject Target = null;
    public static string Rewards = string.Empty;

    public string GetName()
    {
        return ViewNames.LevelBoxUI;
    }

    readonly float AutoCloseSeconds = 3.0f;

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void ViewClose()
    {
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.LevelBox);
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.LevelBoxUpdate);
        UIContainerObj.transform.position = Vector3.zero;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        UIRoot = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UILevelBoxUIView"));        

        UIObjDic = ViewTools.collectAllGameObjects(UIRoot);
        UIContainerObj = UIObjDic["Container_Center"];
        Grid_ItemList = UIObjDic["Grid"].GetComponent<UIGrid>();

        // Builds exactly three slots from Sprite_Item1–3 and Label_Count1–3, which caps how many
        // rewards can be shown.
        for (int i = 1; i <= 3; i++)
        {
            string spriteKey = "Sprite_Item" + i;
            string labelKey = "Label_Count" + i;

            UIBoxItem item = new UIBoxItem()
            {
                Sprite_Icon = UIObjDic[spriteKey].GetComponent<UISprite>(),
                Label_Count = UIObjDic[labelKey].GetComponent<UILabel>(),
            };
            ItemList.Add(item);
        }

        return UIRoot;
    }

    BoxDataModule GetBoxDataModule
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        }
    }

    public void ViewOpen()
    {
        ZCoroutineController.CoroutineInit(ZCoroutineType.LevelBox, OnYieldClose());
        ZCoroutineController.CoroutineInit(ZCoroutineType.LevelBoxUpdate, OnUpdateShow());
        int count = ItemList.Count;
        for (int i = 0; i < count; i++)
        {
            ItemList[i].SetActive(false);
        }

        // Rewards must parse to at most three entries, because each one is written into ItemList
        // by index.
        List<BoxReward> boxRewards = LevelBoxDataModule.GetInstance.GetRewardList(Rewards);

        int rewardLen = boxRewards.Count;
        for (int j = 0; j < rewardLen; j++)
        {
            BoxReward reward = boxRewards[j];
            UIBoxItem item = ItemList[j];
            item.Icon = GetBoxDataModule.GetItemIconName(reward.itemID);
            item.Count = reward.num;
            item.SetActive(true);
        }

        Grid_ItemList.Reposition();
    }

    IEnumerator OnYieldClose()
    {
        TweenAlpha.Begin(UIContainerObj, 0.0f, 1.0f);
        bool isHiding = false;
        float time = 0.0f;
        // With AutoCloseSeconds at 3, the fade-out starts once time reaches 2.0 s and the view
        // closes at 3.0 s.
        while (time < AutoCloseSeconds)
        {
            UIContainerObj.transform.position = Target.transform.position;
            // The container is placed on Target each frame, then raised 165 local units.
            UIContainerObj.transform.localPosition += Vector3.up * 165;
            
            time += Time.deltaTime;
            if (time >= (AutoCloseSeconds - 1.0f) && !isHiding)
            {
                isHiding = true;
                TweenAlpha.Begin(UIContainerObj, 1.0f, 0.0f);
            }
            yield return null;
        }
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LevelBoxUI);
    }

    IEnumerator OnUpdateShow()
    {
        // The container is selected so that a tap elsewhere changes UICamera.selectedObject; the
        // first check waits until the end of the frame.
        UICamera.selectedObject = UIContainerObj;
        yield return new WaitForEndOfFrame();
        while (true)
        {
            if (UICamera.selectedObject != UIContainerObj && UICamera.dragCount <= 0)
            {
                ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LevelBoxUI);
                break;
            }

            yield return null;
        }

    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public class UIBoxItem
    {
        public UISprite Sprite_Icon;
        public UILabel Label_Count;

        public string Icon
        {
            set
            {
                this.Sprite_Icon.spriteName = value;
            }
        }

        public int Count
        {
            set
            {
                // A value of 5 displays as "x5".
                this.Label_Count.text = "x" + value;
            }
        }

        public UIAtlas Atlas
        {
            set
            {
                this.Sprite_Icon.atlas = value;
            }
        }

        public void SetActive(bool visible)
        {
            // Only the icon sprite's GameObject is toggled.
            this.Sprite_Icon.gameObject.SetActive(visible);
        }
    }

}
