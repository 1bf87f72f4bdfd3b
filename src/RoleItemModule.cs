/*
 * Builds one character card in the role-selection list from a prefab placed under the given
 * parent. The card shows the name, lock state, stars, red dot and selection styling. The
 * constructor subscribes to the selected-role, unlock, star-up, skill-up and piece events and
 * applies the current state right away. Handlers compare the event's role id with
 * myElement.roleData.ID and, on a match, raise On_SelectUIRoleItem with this card. OnOpenView
 * re-selects the card of the currently selected role when the role screen opens.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Role ui Toggle里面装载的roleModule
/// </summary>
public class RoleItemModule
{
    /// <summary>
    /// Replaced in the constructor by the prefab's name-to-object map; a missing name throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, GameObject> dic_Obj = new Dictionary<string, GameObject>();
    /// <summary>
    /// Swapped by DeployStar for the element fetched after a star-up.
    /// </summary>
    public RoleDataElement myElement;
    private GameObject m_gameobject;

    /// <summary>
    /// 星星数量控制
    /// </summary>
    private UISprite[] stars = new UISprite[5];
    /// <summary>
    /// Both arrays hold five slots, filled from names numbered 1 to 5 in the constructor.
    /// </summary>
    private UISprite[] star_bgs = new UISprite[5];
    private UISprite fill_Star;

    /// <summary>
    /// 是否使用状态物体
    /// </summary>
    private GameObject group_isSelect;

    /// <summary>
    /// 角色名位置控制
    /// </summary>
    private Transform group_Left;
    private Transform group_Right;
    private Transform Anchor_Right;
    private Transform Anchor_Left;

    /// <summary>
    /// 磨损框显示
    /// </summary>
    private UISprite ground_Min;
    private UISprite ground_Max;

    /// <summary>
    /// 角色名显示
    /// </summary>
    private UILabel lbl_Name_unselect;
    private UILabel lbl_Name_selected;
    private UILabel lbl_Name_locked;
    /// <summary>
    /// 角色背景变化
    /// </summary>
    private UISprite pic_RoleUI_Item;

    /// <summary>
    /// Red-dot sprite; the card background is taken from its parent object.
    /// </summary>
    private UISprite Role_Item_RadPiont;//角色红点

    private GameObject group_locked;

    /// <summary>
    /// Its onChange drives OnToggleChange.
    /// </summary>
    public UIToggle tog;
    UICenterOnClick centerOnClick;

    TweenElement te_Select;
    /// <summary>
    /// Tween handles are passed back into ViewTools so each replay reuses them; index 1 tweens are
    /// kept apart from te_Select.
    /// </summary>
    TweenElement te_dataSelect;

    /// <summary>
    /// Loads and parents the prefab, resets it to the parent's origin at unit scale, caches parts,
    /// then applies stars, toggle, selection, red dot, name and lock state, in that order.
    /// </summary>
    public RoleItemModule(RoleDataElement mRole, Transform mParent)
    {
        myElement = mRole;

        m_gameobject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIRoleUI_ItemView"));
        m_gameobject.transform.parent = mParent;
        m_gameobject.transform.localPosition = Vector3.zero;
        m_gameobject.transform.localScale = Vector3.one;

        dic_Obj = ViewTools.collectAllGameObjects(m_gameobject);

        centerOnClick = m_gameobject.GetComponent<UICenterOnClick>();

        group_locked = dic_Obj["Role_Item_Lock"];

        dic_Obj["pic_Icon"].GetComponent<UISprite>().spriteName = myElement.roleData.icon;
        lbl_Name_unselect = dic_Obj["lbl_Name_unselect"].GetComponent<UILabel>();
        lbl_Name_selected = dic_Obj["lbl_Name_selected"].GetComponent<UILabel>();
        lbl_Name_locked = dic_Obj["lbl_Name_locked"].GetComponent<UILabel>();
        lbl_Name_unselect.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_selected.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_locked.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);


        group_isSelect = dic_Obj["group_isSelect"];
        group_Left = dic_Obj["group_Left"].transform;
        group_Right = dic_Obj["group_Right"].transform;
        Anchor_Right = dic_Obj["Anchor_Right"].transform;
        Anchor_Left = dic_Obj["Anchor_Left"].transform;

        ground_Min = dic_Obj["ground_Min"].GetComponent<UISprite>();
        ground_Max = dic_Obj["ground_Max"].GetComponent<UISprite>();

        Role_Item_RadPiont = dic_Obj["Role_Item_RadPiont"].GetComponent<UISprite>();
        // Relies on the red dot being a direct child of the card background.
        pic_RoleUI_Item = Role_Item_RadPiont.transform.parent.GetComponent<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            // The loop index is 0-based while the names are 1-based: i = 0 reads fill_Star1 and
            // pic_star1_bg.
            stars[i] = dic_Obj[string.Format("fill_Star{0}", (i + 1))].GetComponent<UISprite>();
            star_bgs[i] = dic_Obj[string.Format("pic_star{0}_bg", (i + 1))].GetComponent<UISprite>();
        }
        DeployStar(myElement);

        tog = m_gameobject.GetComponent<UIToggle>();
        tog.onChange.Add(new EventDelegate(OnToggleChange));

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleSelectedID, Refresh_RoleSelectedID);
        // Applies the current selection immediately; for the selected role this also sends its
        // analytics event.
        Refresh_RoleSelectedID(ModuleManager.GetRoleDataModule().RoleSelectedID);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUnlock, Refresh_RoleUnlock);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleStarUp, Refresh_RoleStarUp);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUpNormalSkill, Refresh_RoleUpNormalSkill);

        if (myElement.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID)
        {
            tog.value = true;
        }
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshRolePiece, e_RefreshRolePiece);
        // A null payload is enough because the handler ignores it.
        e_RefreshRolePiece(null);

        DeployName(myElement);
        DeployUnlock(myElement);
    }

    /// <summary>
    /// Refetches the role by id and shows the dot when HaveCanUnlock() reports true.
    /// </summary>
    void e_RefreshRolePiece(object mValue)
    {
        Role_Item_RadPiont.gameObject.SetActive(ModuleManager.GetRoleDataModule().GetRoleAsID(myElement.roleData.ID).HaveCanUnlock());
    }

    /// <summary>
    /// ground_Max follows the selected role id, not the toggle. Turning the toggle on announces the
    /// card and plays the select tween; turning it off clears that tween with the unselect type.
    /// </summary>
    void OnToggleChange()
    {
        int id = ModuleManager.GetRoleDataModule().RoleSelectedID;
        ground_Max.gameObject.SetActive(id == myElement.roleData.ID);

        if (tog.value)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);

            te_Select = ViewTools.PlayTweenElement(te_Select, m_gameobject.transform, TweentriggerType._selected);
        }
        else
        {
            te_Select = ViewTools.ClearTweenElement(te_Select,m_gameobject.transform, TweentriggerType._unSelect);

        }

    }

    #region EventNameList.Refresh_ForUnlockRole
    /// <summary>
    /// Runs for any unlocked id: every card redraws its name and lock, but only the matching card
    /// announces itself.
    /// </summary>
    void Refresh_RoleUnlock(object mObject)
    {
        int id = (int)mObject;
        if (id == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
        }
        DeployName(myElement);
        DeployUnlock(myElement);
    }
    #endregion

    #region EventNameList.Refresh_ForStarRole
    void Refresh_RoleStarUp(object mObject)
    {
        int id = (int)mObject;
        if (id == myElement.roleData.ID)
        {
            // Waits 0.9 s, then redraws the stars from a freshly fetched element and announces the
            // card.
            KAsync.Start().WaitForSeconds(0.9f).Then(() =>
            {
                DeployStar(ModuleManager.GetRoleDataModule().GetRoleAsID(id));
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
            });

        }
    }

    /// <summary>
    /// Star i shows when attr_Star is at least i + 1: a value of 3 shows the first three and hides
    /// two. Values of 5 or more show all stars, and 0 or less shows none.
    /// </summary>
    void DeployStar(RoleDataElement mElement)
    {
        myElement = mElement;
        for (int i = 0; i < 5; i++)
        {
            stars[i].gameObject.SetActive(myElement.attr_Star >= i + 1);
        }
    }
    #endregion

    #region EventNameList.Refresh_ForUseRole
    void Refresh_RoleSelectedID(object mObject)
    {
        //检测是否focus 为
        int id = (int)mObject;
        // Both the in-use marker and the wide frame show only on the selected role's card.
        group_isSelect.SetActive(id == myElement.roleData.ID);
        ground_Max.gameObject.SetActive(id == myElement.roleData.ID);

        if (id == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);

            // When selected, the two groups swap anchors and Anchor_Left moves to x = -50; the
            // else branch restores them with x = -40.
            group_Left.parent = Anchor_Right;
            group_Left.localPosition = Vector3.zero;
            group_Right.parent = Anchor_Left;
            group_Right.localPosition = Vector3.zero;
            Anchor_Left.localPosition = new Vector3(-50, Anchor_Left.localPosition.y, Anchor_Left.localPosition.z);

            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_RoleIcon, id.ToString());

            te_dataSelect = ViewTools.PlayTweenElement(te_dataSelect, m_gameobject.transform, TweentriggerType._selected,1);
        }
        else
        {
            te_dataSelect = ViewTools.ClearTweenElement(te_dataSelect, m_gameobject.transform, TweentriggerType._unSelect,1);

            group_Left.parent = Anchor_Left;
            group_Left.localPosition = Vector3.zero;
            group_Right.parent = Anchor_Right;
            group_Right.localPosition = Vector3.zero;
            Anchor_Left.localPosition = new Vector3(-40, Anchor_Left.localPosition.y, Anchor_Left.localPosition.z);
        }
        DeployName(myElement);
        DeployStarsBG();
    }

    void Refresh_RoleUpNormalSkill(object mObject)
    {
        int id = (int)mObject;
        if (id == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
        }
    }

    #endregion

    public void OnLanguageChange()
    {
        lbl_Name_unselect.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_selected.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_locked.text = LanguageManager.GetInfoByID(myElement.roleData.roleName);
    }

    #region Deploy

    /// <summary>
    /// Hides all three name labels, then shows exactly one: locked when the role is not unlocked,
    /// selected when it is the selected role, and unselect otherwise.
    /// </summary>
    void DeployName(RoleDataElement mElement)
    {
        (lbl_Name_locked).gameObject.SetActive(false);
        (lbl_Name_selected).gameObject.SetActive(false);
        (lbl_Name_unselect).gameObject.SetActive(false);
        if (!mElement.IsUnLock)
        {
            (lbl_Name_locked).gameObject.SetActive(true);
        }
        else if (ModuleManager.GetRoleDataModule().RoleSelectedID == mElement.roleData.ID)
        {
            (lbl_Name_selected).gameObject.SetActive(true);
        }
        else
        {
            (lbl_Name_unselect).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the background sprite and the lock overlay from IsUnLock, then restyles the star
    /// backgrounds to match.
    /// </summary>
    void DeployUnlock(RoleDataElement mElement)
    {

        pic_RoleUI_Item.spriteName = mElement.IsUnLock ? CommonDefine.field_Role_item_unLock : CommonDefine.field_Role_item_Locked;
        group_locked.SetActive(!mElement.IsUnLock);

        DeployStarsBG();
    }

    /// <summary>
    /// All five star backgrounds get one sprite: locked, selected (unlocked and selected), or
    /// unlocked.
    /// </summary>
    void DeployStarsBG()
    {
        for (int i = 0; i < star_bgs.Length; i++)
        {
            if (myElement.IsUnLock)
            {
                if (myElement.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID)
                {
                    star_bgs[i].spriteName = CommonDefine.field_Role_item_starbg_Selected;
                }
                else
                {
                    star_bgs[i].spriteName = CommonDefine.field_Role_item_starbg_Unlock;
                }
            }
            else
            {
                star_bgs[i].spriteName = CommonDefine.field_Role_item_starbg_Locked;
            }
        }
    }
    #endregion

    #region 解锁打开触发

    /// <summary>
    /// 在roleUi 启动状态下，会被调用
    /// </summary>
    public void OnOpenView()
    {
        // Only the selected role's card acts. It forces the toggle on, runs OnToggleChange
        // directly and centres itself through UICenterOnClick.
        if (myElement != null)
        {
            if (myElement.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID)
            {
                tog.value = true;
                OnToggleChange();
                centerOnClick.SelectMe();
            }
        }
    }
    #endregion
}
