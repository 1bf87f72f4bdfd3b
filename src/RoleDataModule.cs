/*
 * Loads every Role_Role row at construction into a RoleDataElement keyed by ID, collects death
 * audio names, and maps role ids to their Rolepiece award rows for piece icons. The selected role
 * id is read from ModulePrefs on each access, defaulting to 1. SetRoleSelectedID persists it,
 * mirrors it into GameDataModule and raises Refresh_RoleSelectedID. Piece consumption and the
 * unlock check work on the same dicRole entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LocalModels.Bean;
using LocalModels.Model;

public class RoleDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// Holds only the last value the RoleSelectedID getter read from ModulePrefs.
    /// </summary>
    private int roleSelectedID;

    public Dictionary<int, RoleDataElement> dicRole = new Dictionary<int, RoleDataElement>();
    public List<string> listAudioDie = new List<string>();
    public Dictionary<int, Item_Award> dicItemAward = new Dictionary<int, Item_Award>();

    public RoleDataModule()
    {
        List<Role_Role> listRole = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetRole_RoleModelInstance().GetAllElements().ToList();
        for (int i = 0; i < listRole.Count; i++)
        {
            listAudioDie.Add(listRole[i].audio_Die);
            // Assignment rather than Add, so a repeated ID replaces the earlier element instead of
            // throwing.
            dicRole[listRole[i].ID] = new RoleDataElement(listRole[i]);
        }

        List<Item_Award> listAward = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetItem_AwardModelInstance().GetAllElements().ToList();
        for (int i = 0; i < listAward.Count; i++)
        {
            if (listAward[i].type == (int)AwardType.Rolepiece)
            {
                // One piece award per role; if several rows share a roleID, the last one wins.
                dicItemAward[listAward[i].roleID] = listAward[i];
            }
        }
    }

    public NormalSkillElement GetCurrRoleSkillNoraml(int mID)
    {
        // Throws KeyNotFoundException for an unknown mID, and NullReferenceException when no
        // current role exists.
        return GetCurrRole().dicNoraml[mID];
    }

    public int RoleSelectedID
    {
        get
        {
            roleSelectedID = ModulePrefs.GetInt(CommonDefine.Prefs_roleSelectedID, 1);
            return roleSelectedID;
        }
    }

    public bool SetRoleSelectedID(int mRoleID)
    {
        // Only roles with at least one star can be selected; other ids leave all state untouched
        // and return false.
        if (dicRole.ContainsKey(mRoleID) && dicRole[mRoleID].attr_Star > 0)
        {
            ModulePrefs.SetInt(CommonDefine.Prefs_roleSelectedID, mRoleID);
            ModuleManager.GetGameDataModule().LastPlayRoleId = mRoleID;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleSelectedID, mRoleID);
            return true;
        }
        return false;
    }

    public RoleDataElement GetRoleAsID(int mID)
    {
        if (dicRole.ContainsKey(mID))
        {
            return dicRole[mID];
        }
        return null;
    }

    public string GetCurrRoleIcon(int mID)
    {
        if (dicRole.ContainsKey(mID))
        {
            return dicRole[mID].roleData.icon;
        }
        return string.Empty;
    }


    public RoleDataElement GetCurrRole()
    {
        // A saved id missing from dicRole yields null, so callers of GetCurrRole must check for
        // it.
        if (dicRole.ContainsKey(RoleSelectedID))
        {
            return dicRole[RoleSelectedID];
        }
        return null;
    }

    public string GetPieceIconAsRoleID(int mRoleID)
    {
        if (dicItemAward.ContainsKey(mRoleID))
        {
            return dicItemAward[mRoleID].icon;
        }
        return string.Empty;
    }

    #region 实现接口用函数

    public string GetName()
    {
        return DataNames.Role;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    /// <summary>
    /// 消耗碎片
    /// </summary>
    /// <param name="mType"></param>
    /// <param name="mNum"></param>
    /// <returns></returns>
    public bool ConsumptionPiece(int mType, int mNum)
    {
        if (dicRole.ContainsKey(mType))
        {
            // Pass a negative mNum to spend pieces. With PieceNum 5, an mNum of -3 is applied,
            // while -6 returns false and changes nothing.
            if (dicRole[mType].PieceNum + mNum >= 0)
            {
                dicRole[mType].AddPiece(mNum);
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    public bool HaveCanUnlock()
    {
        foreach (KeyValuePair<int, RoleDataElement> kv in dicRole)
        {
            // A role counts only if it can unlock or level up and is still below starMax.
            if (kv.Value.canUnlock || kv.Value.canLevelUp)
            {
                if (kv.Value.attr_Star < kv.Value.roleData.starMax)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
}
