/*
 * Drives the in-run HUD. ViewInit builds the UI once and subscribes to EventDispatcher events for
 * stars, diamonds, buffs and prop state. ViewOpen fills every label from GameDataModule and, on a
 * fresh run rather than a respawn, clears the battle prop data. Score refreshes come separately
 * through ZEventManager's CC_REFRESH_SCORE. Prop buttons are the Play_PropItem components under
 * Group_Props, and most handlers forward an event's payload to each of them. The tutorial calls
 * SetTutorialItemData to top up the prop its first step points at.
 */
using System.Collections.Generic;
using UnityEngine;

// 游戏内界面：分数、星星、钻石、道具栏、旋转炮台引导
public class PlayViewModule : IZViewInterface, ITutorialView, ZEventExecute
{
    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UILabel lbl_Score;
    private UILabel lbl_BestScore;
    private UILabel starNum;
    private UILabel diamondNum;
    private GameObject Group_Props;
    private GameObject Group_RotateGuide;
    private UIPanel Panel_LadderInfo;

    /// <summary>
    /// All three lists are filled once in ViewInit; buffIcons and buffTimes are parallel, so index
    /// i in both is the same slot.
    /// </summary>
    private List<Play_PropItem> propItems = new List<Play_PropItem>();
    private List<UISprite> buffIcons = new List<UISprite>();
    private List<UILabel> buffTimes = new List<UILabel>();

    public GameObject ViewRootObj
    {
        get { return m_gameObject; }
    }

    public string GetName()
    {
        return ViewNames.PLAY_VIEW;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIPlayUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);

        lbl_Score = m_gameobjectDic["lbl_Play_Score"].GetComponent<UILabel>();
        lbl_BestScore = m_gameobjectDic["lbl_Play_Best"].GetComponent<UILabel>();
        starNum = m_gameobjectDic["lbl_Play_Star"].GetComponent<UILabel>();
        diamondNum = m_gameobjectDic["lbl_Play_Diamond"].GetComponent<UILabel>();
        Group_Props = m_gameobjectDic["Group_Props"];
        Group_RotateGuide = m_gameobjectDic["Group_RotateGuide"];
        Panel_LadderInfo = m_gameobjectDic["Panel_LadderInfo"].GetComponent<UIPanel>();

        // 道具按钮，每个道具的父物体名字是教程指向的名字
        propItems.AddRange(Group_Props.GetComponentsInChildren<Play_PropItem>(true));
        for (int i = 0; i < propItems.Count; i++)
        {
            Play_PropItem item = propItems[i];
            // item is declared inside the loop body, so each lambda captures its own Play_PropItem
            // rather than the last one.
            UIEventListener.Get(item.gameObject).onClick = (GameObject go) => { item.OnClickUse(); };
        }

        // 正在生效的 buff：图标和剩余时间
        for (int i = 1; m_gameobjectDic.ContainsKey("Buff_" + i); i++)
        {
            // Slots are numbered from 1 up to the first missing "Buff_n", so Buff_1 to Buff_3 give
            // three slots. Every Buff_n needs a matching lbl_Buff_n_Time, or this lookup throws.
            buffIcons.Add(m_gameobjectDic["Buff_" + i].GetComponent<UISprite>());
            buffTimes.Add(m_gameobjectDic["lbl_Buff_" + i + "_Time"].GetComponent<UILabel>());
        }
        // All three buff events must carry a List<BuffBase>, because RefreshBuffs casts its
        // payload to that type.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffRegisterUI, RefreshBuffs);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffCancellationUI, RefreshBuffs);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffUpdate, RefreshBuffs);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, Refresh_diamond);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_PropState, On_PropState);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshRoleInCannon, On_RefreshRoleInCannon);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshPropsIcon, On_RefreshPropsIcon);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_ShowProp, Refresh_ShowProp);

        return m_gameObject;
    }

    public void ViewOpen()
    {
        GameDataModule gameDM = ModuleManager.GetGameDataModule();
        // 新的一局清空道具使用次数
        if (!gameDM.isRespawn)
        {
            PropsDataModule.GetInstance.ClearBettleData();
        }
        RefreshScore();
        lbl_BestScore.text = gameDM.HistoryScore().ToString();
        OnRefreshStar(gameDM.StarCount);
        Refresh_diamond(gameDM.GetDiamond());
        Group_RotateGuide.SetActive(false);
        // An empty list hides every buff slot until the next buff event arrives.
        RefreshBuffs(new List<BuffBase>());
        Refresh_ShowProp(gameDM.isRespawn);
    }

    public void ViewClose()
    {
        Group_RotateGuide.SetActive(false);
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_SCORE, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        // CC_REFRESH_SCORE can arrive before ViewInit has built the labels; it is ignored until
        // then.
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_SCORE:
                RefreshScore();
                break;
        }
    }

    void RefreshScore()
    {
        // The int cast drops any fractional part, so a value of 12.9 would show as 12.
        lbl_Score.text = ((int)ModuleManager.GetGameDataModule().AllCount).ToString();
    }

    void OnRefreshStar(object mValue)
    {
        // The payload must be a boxed int; any other boxed type throws InvalidCastException on
        // unboxing.
        starNum.text = ((int)mValue).ToString();
    }

    void Refresh_diamond(object mValue)
    {
        diamondNum.text = ((int)mValue).ToString();
    }

    /// <summary>
    /// 每个生效的 buff 占一格：图标，有时限的显示剩余秒数（护盾、新炮台等一直有效的不显示）
    /// </summary>
    void RefreshBuffs(object mValue)
    {
        List<BuffBase> buffs = (List<BuffBase>)mValue;
        for (int i = 0; i < buffIcons.Count; i++)
        {
            // Slots past the end of the list are hidden; if there are more buffs than slots, the
            // extras are not shown.
            bool active = i < buffs.Count;
            buffIcons[i].gameObject.SetActive(active);
            if (active)
            {
                buffIcons[i].spriteName = buffs[i].buffIcon;
                // A time shows only when max_BuffTime is under 1000 and time remains. CeilToInt
                // rounds up, so 2.1 seconds left shows "3" and 0.2 shows "1".
                buffTimes[i].text = buffs[i].max_BuffTime < 1000 && buffs[i].buffTime > 0 ? Mathf.CeilToInt(buffs[i].buffTime).ToString() : "";
            }
        }
    }

    /// <summary>
    /// 显示道具栏并初始化道具（复活时 respawn 为 true）
    /// </summary>
    void Refresh_ShowProp(object mValue)
    {
        // The payload must be a boxed bool, as ViewOpen passes gameDM.isRespawn.
        bool respawn = (bool)mValue;
        Group_Props.SetActive(true);
        for (int i = 0; i < propItems.Count; i++)
        {
            propItems[i].Init(respawn);
        }
    }

    /// <summary>
    /// 道具（buff）开始或结束
    /// </summary>
    void On_PropState(object mValue)
    {
        BuffType type;
        bool state;
        // Two payload shapes are accepted: a KeyValuePair keyed by BuffBase or one keyed by
        // BuffType. Anything else throws on the cast in the else branch.
        if (mValue is KeyValuePair<BuffBase, bool>)
        {
            KeyValuePair<BuffBase, bool> kv = (KeyValuePair<BuffBase, bool>)mValue;
            type = kv.Key.buffType;
            state = kv.Value;
        }
        else
        {
            KeyValuePair<BuffType, bool> kv = (KeyValuePair<BuffType, bool>)mValue;
            type = kv.Key;
            state = kv.Value;
        }
        for (int i = 0; i < propItems.Count; i++)
        {
            // An item matches when SwitchBuff maps its PType to the same buff type. Every matching
            // item is told, not just the first.
            if (PropsDataModule.GetInstance.SwitchBuff(propItems[i].PType) == type)
            {
                propItems[i].OnUsingEvent(state);
            }
        }
    }

    /// <summary>
    /// 角色在炮台里时道具可点
    /// </summary>
    void On_RefreshRoleInCannon(object mValue)
    {
        for (int i = 0; i < propItems.Count; i++)
        {
            // The bool payload goes to every prop item unchanged; each item decides what to do
            // with it.
            propItems[i].OnPropEvent((bool)mValue);
        }
    }

    void On_RefreshPropsIcon(object mValue)
    {
        for (int i = 0; i < propItems.Count; i++)
        {
            propItems[i].OnRefreshStartIcon((bool)mValue);
        }
    }

    /// <summary>
    /// 教程开始前：设置教程数据，并补足教程指向的道具数量
    /// </summary>
    public void SetTutorialItemData()
    {
        TutorialManager.TutorialItem tutorialItem = TutorialManager.instance.GetTutorialItem;
        TutorialManager.instance.getTutorialView().SetTutorialItem(tutorialItem);
        for (int i = 0; i < propItems.Count; i++)
        {
            // Only items whose parent's name equals the first step's PointToObjName are topped up,
            // so stepList must have at least one step.
            if (propItems[i].transform.parent.name == tutorialItem.stepList[0].PointToObjName)
            {
                int itemCount = PropsDataModule.GetInstance.GetPropCount(propItems[i].PType);
                // Holding 1 when the tutorial wants 3, SetPropCount is passed the shortfall 3 - 1
                // = 2; nothing is passed when the count already suffices.
                if (itemCount < tutorialItem.itemCount)
                {
                    PropsDataModule.GetInstance.SetPropCount(propItems[i].PType, tutorialItem.itemCount - itemCount);
                }
                propItems[i].OnRefreshCount();
            }
        }
    }

    /// <summary>
    /// 旋转炮台引导
    /// </summary>
    public void OpenCannonRotateGuide(ZSBoomAbstract cannon)
    {
        Group_RotateGuide.SetActive(true);
    }

    public void CloseCannonRotateGuide()
    {
        Group_RotateGuide.SetActive(false);
    }

    /// <summary>
    /// 用于排行榜头像层级控制
    /// </summary>
    public void SetLadderInfoDepth(int depth)
    {
        // Sets the sorting depth of the ladder info panel, so callers can place it above or below
        // other panels.
        Panel_LadderInfo.depth = depth;
    }
}
