/*
 * Builds a row of cannon holders named Cannon1, Cannon2 and so on, each holding a static cannon
 * and a role model, and keeps m_selectId as the chosen role id. Only the selected role stays
 * active. Awake builds the row, restores the last played role and subscribes to
 * Refresh_RoleSelectedID; OnDestroy unsubscribes. Swipes through UpdateMove tween the row by
 * m_distance and step the id, and events or unlock screens can also set the id directly. Role ids
 * start at 1, and a role with id n sits under cannonList[n - 1].
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;
using ZFrame;

/// <summary>
/// 角色和炮台  进度条行为脚本
/// </summary>
public class SelectRoleBehaviourScript : MonoBehaviour
{
    /// <summary>
    /// Indexed by role id minus one; CreateRole relies on this to find a role's parent.
    /// </summary>
    private List<GameObject> cannonList = new List<GameObject>();
    /// <summary>
    /// Role instances in creation order; lookups here go by RoleScript.m_id, not by index.
    /// </summary>
    private List<GameObject> roleList = new List<GameObject>();
    private float m_speed = 100f;
    public int m_selectId;
    /// <summary>
    /// 角色总数
    /// </summary>									
	public int m_roleCount;
    /// <summary>
    /// World-space x step for one swipe, one role per step.
    /// </summary>
    private float m_distance = 2f;
    /// <summary>
    /// Set by Clear to the cannon of the holder that Clear keeps.
    /// </summary>
    private BoomStatic firstCannonFixed;
    /// <summary>
    /// Set when a swipe tween starts; while true, UpdateMove ignores input.
    /// </summary>
    private bool isDraging;

    void Awake()
    {
        // MatchPosition walks roleList, so it must run after the roles exist.
        CreateRoles();
        MatchPosition();

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleSelectedID, Refresh_RoleSelectedID);
    }

    void Start()
    {
        // Waits one frame before setting the local position.
        KEngine.KAsync.Start().WaitForFrames(1).Then(() =>
        {
            transform.localPosition = new Vector3(0, -1.11f, 0);
        });
    }

    /// <summary>
    /// 获取游戏数据模型.
    /// </summary>
    /// <returns>The game data module.</returns>
    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    /// <summary>
    /// 创建角色和炮台.
    /// </summary>
    public void CreateRoles()
    {
        int startIndex = 0;

        // With PullNextDay false, m_roleCount is one less than GetRoleCount, e.g. 4 instead of 5.
        // RoleBorn still creates every role either way.
        if (GetGameDataModule().PullNextDay == false)
        {
            startIndex = 0;
            m_roleCount = GetGameDataModule().GetRoleCount() - 1;
        }
        else
        {
            startIndex = 0;
            m_roleCount = GetGameDataModule().GetRoleCount();
        }

        m_selectId = GetGameDataModule().LastPlayRoleId;

        RoleBorn(startIndex);
        // Needs roleList filled by RoleBorn; the last played role is shown and the rest hidden.
        changeAllRoleSelect();
    }

    public void CreateNextDayUnlockRole()
    {
        // Destroyed objects go away at the end of the frame, but the lists are cleared now so the
        // rebuild does not mix old and new entries.
        foreach (GameObject item in roleList)
        {
            Destroy(item);
        }
        roleList.Clear();

        foreach (GameObject item in cannonList)
        {
            Destroy(item);
        }
        cannonList.Clear();

        CreateRoles();
        MatchSelectedPosition();
    }

    private void RoleBorn(int startIndex)
    {
        // Index i builds the holder for role id i + 1. The holder is added to cannonList before
        // CreateRole runs, because CreateRole parents the role to cannonList[id - 1].
        for (int i = startIndex; i < GetGameDataModule().GetRoleCount(); i++)
        {
            GameObject cannon = new GameObject("Cannon" + (i + 1));
            cannon.transform.parent = gameObject.transform;
            cannon.transform.localScale = Vector3.one;
            if (startIndex != 0)
            {
                cannon.transform.localPosition = new Vector3(0 * (i - 1), 0, 0);
            }
            else
            {
                cannon.transform.localPosition = new Vector3(0 * (i), 0, 0);
            }
            cannonList.Add(cannon);
            GameObject cannonInstance = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/GamePre/GameCannon/BoomStatic"));
            cannonInstance.transform.parent = cannon.transform;
            cannonInstance.transform.localScale = Vector3.one;
            cannonInstance.transform.localPosition = Vector3.zero;
            BoomStatic boom = cannonInstance.GetComponent<BoomStatic>();
            // Shown cannons have their barrel hidden and angle set to 0.
            boom.m_barrel.SetActive(false);
            boom.m_angle = 0;
            CreateRole(i + 1);
        }
    }

    private void changeAllRoleSelect()
    {
        foreach (GameObject item in roleList)
        {
            RoleScript roleScript = item.GetComponent<RoleScript>();
            if (roleScript.m_id == m_selectId)
            {
                // The selected role is shown as unlocked whatever its stored state; SelectedRole
                // then sends the matching UI event.
                roleScript.ChangeRoleType(RoleLockType.Role_Unlocked);
                roleScript.SelectedRole();
                roleScript.gameObject.SetActive(true);
            }
            else
            {
                roleScript.UnSelectedHandler();
                roleScript.gameObject.SetActive(false);
            }
        }
    }

    private void MatchPosition()
    {
        int lastId = GetGameDataModule().LastPlayRoleId;
        // A last id of 0 means none was recorded, so the id set in CreateRoles is kept.
        if (lastId != 0)
        {
            m_selectId = lastId;
            MatchSelectedPosition();

        }
    }

    public void MatchNextUnlockedPosition()
    {
        // An id of 0 means no role can be unlocked, so the selection stays as it is.
        int nextId = GetGameDataModule().FirstCanUnlockId();
        if (nextId == 0)
        {
            return;
        }
        m_selectId = nextId;

        MatchSelectedPosition();

    }

    private void MatchSelectedPosition()
    {
        int startTransIndex = 0;

        if (GetGameDataModule().PullNextDay)
        {
            startTransIndex = m_selectId - 1;
        }
        else
        {
            startTransIndex = m_selectId - 1;
        }
        // Moves the row back to world x 0 and keeps y and z.
        transform.position = new Vector3(0, transform.position.y, transform.position.z);

        foreach (GameObject item in roleList)
        {
            RoleScript roleScript = item.GetComponent<RoleScript>();
            if (roleScript.m_id == m_selectId)
            {
                roleScript.gameObject.SetActive(true);
                roleScript.SelectedRole();
            }
            else
            {
                roleScript.gameObject.SetActive(false);
                roleScript.UnSelectedHandler();
            }
        }
    }

	/// <summary>
	/// 创建角色.
	/// </summary>
	/// <param name="id">Identifier.</param>
    public void CreateRole(int id)
    {
        //m_id最小索引为1
        //cannonList, 是从 0 开始
        Gift_Sheet1 gift = GetGameDataModule().GetGiftDataById(id);

        GameObject _roleObj = null;

        RoleLockType lockType;
        // The unlocked list wins over stars. Otherwise, with NeedStar 30, a StarCount of 30 gives
        // Role_CanUnlock and 29 gives Role_Lock.
        if (GetGameDataModule().GetRoleUnlockIdList.Contains(gift.ID))
        {
            lockType = RoleLockType.Role_Unlocked;
        }
        else if (gift.NeedStar <= GetGameDataModule().StarCount)
        {
            lockType = RoleLockType.Role_CanUnlock;
        }
        else
        {
            lockType = RoleLockType.Role_Lock;
        }

        string rolename = gift.RoleModelName;
        string rolePath = "Prefabs/GamePre/GameRole/" + rolename;
        _roleObj = GameObject.Instantiate(LoadManager.Load<GameObject>(rolePath));

        if (GetGameDataModule().PullNextDay)
        {
            // For example, id 3 goes under Cannon3 at index 2.
            _roleObj.transform.parent = cannonList[gift.ID - 1].transform;
        }
        else
        {
            _roleObj.transform.parent = cannonList[gift.ID - 1].transform;
        }

        _roleObj.transform.localPosition = new Vector3(0, 0, 0);

        // Each role prefab needs a TrailRenderer in its hierarchy; here it is switched off.
        _roleObj.GetComponentInChildren<TrailRenderer>().enabled = false;


        // setDataId caches the Animator and gift data that ChangeRoleType and SelectedRole use, so
        // it must come first.
        RoleScript roleScript = _roleObj.AddComponent<RoleScript>();
        roleScript.setDataId(gift.ID);
        // The role whose id matches roleReadyToUnlockID is shown as Role_ShowLock instead of its
        // computed state.
        if (gift.ID == GameDataModule.roleReadyToUnlockID)		//依赖礼包 roleid
        {
            roleScript.ChangeRoleType(RoleLockType.Role_ShowLock);
        }
        else
        {
            roleScript.ChangeRoleType(lockType);
        }
        roleList.Add(_roleObj);
    }

    /// <summary>
    /// 移动方法.
    /// </summary>
    /// <param name="_moveX">Move.</param>
    public void UpdateMove(float _moveX)
    {
        if (_moveX == 0 || isDraging)
        {
            return;
        }

        float posX = 0;

        // A positive value moves the row right and selects the previous id; the lowest id is 2
        // when PullNextDay is false and 1 otherwise. For example, id 3 at x 0 tweens to x 2 and
        // selects id 2.
        if (_moveX > 0)
        {
            if (m_selectId == 2 && GetGameDataModule().PullNextDay == false)
            {
                return;
            }
            else if (m_selectId == 1 && GetGameDataModule().PullNextDay == true)
            {
                return;
            }

            posX = transform.position.x + m_distance;
            m_selectId -= 1;
        }
        // A negative value moves left to the next id, up to GetRoleCount.
        if (_moveX < 0)
        {
            if (m_selectId == GetGameDataModule().GetRoleCount())
            {
                return;
            }

            posX = transform.position.x - m_distance;
            m_selectId += 1;
        }

        Vector3 pos = new Vector3(posX, transform.position.y, transform.position.z);
        isDraging = true;
        UmengUtils.m_builder.SendMessageByID(GAEventType.slide_role);
        // A 0.3 s linear tween that sends CompleteHandler to this object when it finishes.
        iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", 0.3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncomplete", "CompleteHandler"));
        // Visibility changes right away, before the tween ends.
        foreach (GameObject item in roleList)
        {
            RoleScript roleScript = item.GetComponent<RoleScript>();
            if (roleScript.m_id == m_selectId)
            {
                roleScript.gameObject.SetActive(true);
                roleScript.SelectedRole();
                ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/sliderSelectRole", 1.0f);
            }
            else
            {
                roleScript.gameObject.SetActive(false);
                roleScript.UnSelectedHandler();
            }
        }
    }

    void Refresh_RoleSelectedID(object mValue)
    {
        // The payload is unboxed as int; any other type throws InvalidCastException.
        SelectAndUnlcokRole((int)mValue);
    }

    public void SelectAndUnlcokRole(int mID)
    {
        m_selectId = mID;
        MatchSelectedPosition();
        UpdateUnLock(mID);
    }

    /// <summary>
    /// 清除角色和炮台.
    /// </summary>
    public void Clear()
    {
        // Removes every role and every holder except the one named for the selected id. That
        // holder stays in the scene, and its cannon is kept in firstCannonFixed.
        foreach (GameObject item in roleList)
        {
            Destroy(item);
        }
        roleList.Clear();
        foreach (GameObject item in cannonList)
        {
            // Holders already destroyed compare equal to null and are skipped.
            if (item == null)
            {
                continue;
            }
            if (item.name != "Cannon" + m_selectId)
            {
                Destroy(item);
            }
            else
            {
                firstCannonFixed = item.GetComponentInChildren<BoomStatic>();
            }
        }
    }

	/// <summary>
	/// 解锁礼物的时候
	/// </summary>
	/// <param name="id">Identifier.</param>
    public void UpdateUnLock(int id)
    {
        RoleScript roleScript = null;
        foreach (GameObject item in roleList)
        {
            // Shows and unlocks the role with this id and hides the others.
            if (item.GetComponent<RoleScript>().m_id == id)
            {
                item.SetActive(true);
                roleScript = item.GetComponent<RoleScript>();
                roleScript.ChangeRoleType(RoleLockType.Role_Unlocked);
            }
            else
            {
                item.SetActive(false);
            }

            // Roles listed in RoleLockIds are then recomputed through ChangeRoleState, which
            // leaves id 1 untouched.
            if (GetGameDataModule().RoleLockIds.Contains(item.GetComponent<RoleScript>().m_id))
            {
                item.GetComponent<RoleScript>().ChangeRoleState();
            }
        }
    }

    /// <summary>
    /// 打开获取金币界面.
    /// </summary>
    public void OpenGiftRefreshRoleState()
    {
        foreach (GameObject item in roleList)
        {
            RoleScript roleScript = item.GetComponent<RoleScript>();
            // Recomputes each role's lock state from the current stars and unlock list.
            roleScript.ChangeRoleState();
        }
    }

    void OnDestroy()
    {
        // Stops the dispatcher calling Refresh_RoleSelectedID on this destroyed script.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_RoleSelectedID, Refresh_RoleSelectedID);
    }
}
