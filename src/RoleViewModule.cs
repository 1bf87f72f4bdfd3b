/*
 * Drives the role page inside the main screen, which has a grid of role cards and a detail panel
 * for the role picked on a card. ViewInit creates one RoleItemModule per entry of dicRole and
 * listens for card selection and piece refresh events. Selecting a card stores its element in
 * curElement and redraws the panel through DeployItemInfo. Each button handler (unlock, star up,
 * skill up, use) acts on curElement and then redraws, so the panel shows the result right away.
 * When no card has been picked yet, DeployItemInfo falls back to the role currently in use.
 */
using System.Collections.Generic;
using UnityEngine;

// 角色界面：角色卡片列表，选中角色的碎片、技能，解锁、升星、升级技能、使用
public class RoleViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UIGrid Role_Grid;
    private UILabel lbl_RoleName;
    private UISprite pic_Piece;
    private UILabel lbl_PieceNum;
    /// <summary>
    /// There are four skill slots, and array index 0 holds skill 1, matching the 1-based skill
    /// numbers the element uses.
    /// </summary>
    private UILabel[] lbl_Skills = new UILabel[4];
    private GameObject[] btn_Skills = new GameObject[4];
    private UILabel lbl_SkillSpecial;
    private GameObject btn_Unlock;
    private GameObject btn_StarUp;
    private GameObject btn_Use;
    private GameObject group_InUse;

    private List<RoleItemModule> roleItems = new List<RoleItemModule>();
    /// <summary>
    /// 当前显示的角色
    /// </summary>
    private RoleDataElement curElement;

    public string GetName()
    {
        return ViewNames.Role;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIRoleUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);

        Role_Grid = m_gameobjectDic["Role_Grid"].GetComponent<UIGrid>();
        lbl_RoleName = m_gameobjectDic["lbl_RoleName"].GetComponent<UILabel>();
        pic_Piece = m_gameobjectDic["pic_Piece"].GetComponent<UISprite>();
        lbl_PieceNum = m_gameobjectDic["lbl_PieceNum"].GetComponent<UILabel>();
        for (int i = 0; i < 4; i++)
        {
            // A new local is made per iteration so each lambda keeps its own 1-based skill number;
            // capturing i directly would share one variable across all four buttons.
            int index = i + 1;
            lbl_Skills[i] = m_gameobjectDic["lbl_Skill_" + index].GetComponent<UILabel>();
            btn_Skills[i] = m_gameobjectDic["btn_Skill_" + index];
            ViewTools.subscribeButtonEvent(btn_Skills[i], new EventDelegate(() => { OnClick_Skill(index); }));
        }
        lbl_SkillSpecial = m_gameobjectDic["lbl_SkillSpecial"].GetComponent<UILabel>();
        btn_Unlock = m_gameobjectDic["btn_Unlock"];
        btn_StarUp = m_gameobjectDic["btn_StarUp"];
        btn_Use = m_gameobjectDic["btn_Use"];
        group_InUse = m_gameobjectDic["group_InUse"];

        ViewTools.subscribeButtonEvent(btn_Unlock, new EventDelegate(OnClick_Unlock));
        ViewTools.subscribeButtonEvent(btn_StarUp, new EventDelegate(OnClick_StarUp));
        ViewTools.subscribeButtonEvent(btn_Use, new EventDelegate(OnClick_Use));

        // 每个角色一张卡片，卡片按角色id命名
        foreach (RoleDataElement element in ModuleManager.GetRoleDataModule().dicRole.Values)
        {
            // Cards are created in the enumeration order of dicRole and named by role ID.
            RoleItemModule item = new RoleItemModule(element, Role_Grid.transform);
            item.tog.gameObject.name = "RoleItem_" + element.roleData.ID;
            roleItems.Add(item);
        }
        Role_Grid.Reposition();

        // Both card selection and piece changes end in DeployItemInfo.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_SelectUIRoleItem, On_SelectUIRoleItem);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshRolePiece, e_RefreshRolePiece);

        return m_gameObject;
    }

    public void ViewOpen()
    {
        // 放进主界面的角色页
        Transform roleView = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetRoleView().transform;
        // Setting parent keeps the world transform, so local position and scale are reset right
        // after to fit the role page.
        m_gameObject.transform.parent = roleView;
        m_gameObject.transform.localPosition = Vector3.zero;
        m_gameObject.transform.localScale = Vector3.one;
    }

    public void ViewClose()
    {
    }

    /// <summary>
    /// 刷新选中角色的信息
    /// </summary>
    public void DeployItemInfo()
    {
        // curElement stays null until a card is picked or this fallback runs, and after that the
        // panel keeps the last choice.
        if (curElement == null)
        {
            curElement = ModuleManager.GetRoleDataModule().GetCurrRole();
        }
        RoleDataElement element = curElement;
        lbl_RoleName.text = LanguageManager.GetInfoByID(element.roleData.roleName);
        pic_Piece.spriteName = ModuleManager.GetRoleDataModule().GetPieceIconAsRoleID(element.roleData.ID);
        // The piece target depends on state: a locked role needs roleData.pieceNum to unlock and
        // an unlocked one needs levelUpData.pieceNum to star up, so holding 7 of 10 shows 7/10.
        int needPiece = element.IsUnLock ? element.levelUpData.pieceNum : element.roleData.pieceNum;
        lbl_PieceNum.text = string.Format("{0}/{1}", element.PieceNum, needPiece);

        for (int i = 0; i < 4; i++)
        {
            // Shows the current level over the current cap, for example Lv 2/5.
            lbl_Skills[i].text = string.Format("Lv {0}/{1}", GetSkillLevel(element, i + 1), GetSkillHighest(element, i + 1));
            // A skill button appears only for an unlocked role whose skill can still go up.
            btn_Skills[i].SetActive(element.IsUnLock && element.NormalSkillCanUp(i + 1));
        }
        lbl_SkillSpecial.gameObject.SetActive(element.IsunLock_skillSpecial);

        bool isUse = element.roleData.ID == ModuleManager.GetRoleDataModule().RoleSelectedID;
        // Unlock shows only while locked, StarUp only when unlocked and below max star, and Use
        // only when unlocked and not selected; a selected role shows the in-use group instead.
        btn_Unlock.SetActive(!element.IsUnLock);
        btn_StarUp.SetActive(element.IsUnLock && !element.IsMaxStar);
        btn_Use.SetActive(element.IsUnLock && !isUse);
        group_InUse.SetActive(isUse);
    }

    /// <summary>
    /// 选中正在使用的角色卡片
    /// </summary>
    public void OnSelectRole()
    {
        for (int i = 0; i < roleItems.Count; i++)
        {
            roleItems[i].OnOpenView();
        }
    }

    /// <summary>
    /// Maps a 1-based skill number to its level field, and any value other than 1 to 3 falls
    /// through to skill 4.
    /// </summary>
    int GetSkillLevel(RoleDataElement element, int index)
    {
        switch (index)
        {
            case 1:
                return element.attr_SkillNormal_1;
            case 2:
                return element.attr_SkillNormal_2;
            case 3:
                return element.attr_SkillNormal_3;
        }
        return element.attr_SkillNormal_4;
    }

    /// <summary>
    /// Uses the same mapping as GetSkillLevel but for the current cap, so both labels read matching
    /// fields.
    /// </summary>
    int GetSkillHighest(RoleDataElement element, int index)
    {
        switch (index)
        {
            case 1:
                return element.attr_CurrHighest_1;
            case 2:
                return element.attr_CurrHighest_2;
            case 3:
                return element.attr_CurrHighest_3;
        }
        return element.attr_CurrHighest_4;
    }

    void On_SelectUIRoleItem(object mValue)
    {
        // The event value must be a RoleItemModule, or the cast throws.
        curElement = ((RoleItemModule)mValue).myElement;
        DeployItemInfo();
    }

    void e_RefreshRolePiece(object mValue)
    {
        // This is skipped until a role has been shown, so a piece change alone does not make the
        // panel fall back to the in-use role.
        if (curElement != null)
        {
            DeployItemInfo();
        }
    }

    /// <summary>
    /// 碎片够了解锁
    /// </summary>
    void OnClick_Unlock()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_Pieces);
        // A failed unlock plays the fail sound, and the panel redraws either way.
        if (!curElement.DoUnlock())
        {
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/unLockFail");
        }
        DeployItemInfo();
    }

    /// <summary>
    /// 碎片够了升星
    /// </summary>
    void OnClick_StarUp()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_LevelUp);
        if (!curElement.DoStarUp())
        {
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/unLockFail");
        }
        DeployItemInfo();
    }

    void OnClick_Skill(int index)
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill);
        // The skill rises only if NormalSkillCanUp still allows it when clicked.
        if (curElement.NormalSkillCanUp(index))
        {
            curElement.UpNormalSkill(index);
        }
        DeployItemInfo();
    }

    /// <summary>
    /// 使用这个角色
    /// </summary>
    void OnClick_Use()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_Battle);
        // After the selection changes, the redraw hides Use and shows the in-use group for this
        // role.
        ModuleManager.GetRoleDataModule().SetRoleSelectedID(curElement.roleData.ID);
        DeployItemInfo();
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
        // Every card refreshes its text, but the panel redraws only when a role has been shown.
        for (int i = 0; i < roleItems.Count; i++)
        {
            roleItems[i].OnLanguageChange();
        }
        if (curElement != null)
        {
            DeployItemInfo();
        }
    }
}
