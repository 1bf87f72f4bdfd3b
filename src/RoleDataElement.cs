/*
 * Tracks one hero's progress: unlock flag, star level, piece count and four normal skill levels.
 * Defaults come from config rows, and changes are kept in PlayerPrefs, with ModulePrefs used for
 * the unlock flag. The constructor works in a fixed order: store the row, apply default unlock,
 * load the star, run DeployStar for the level-up row and skill caps, resolve the four skill rows,
 * load the levels, then run DeploySkillAttrValue. Mutators write storage and raise EventDispatcher
 * events carrying the hero ID so listeners can refresh. NormalSkillElement pairs one skill row
 * with a level and maps that level to a value.
 */
using UnityEngine;
using LocalModels.Bean;
using System.Collections.Generic;
using LocalModels;
using System.Linq;
using System;

public class RoleDataElement
{
    // <summary>
    /// 当前包含的英雄信息
    /// </summary>
    public Role_Role roleData;

    /// <summary>
    /// 当前星级
    /// </summary>
    public int attr_Star;

    /// <summary>
    /// 当前星级的属性信息
    /// </summary>
    public Role_LevelUP levelUpData;

    //技能属性
    #region 技能属性

    public float attr_SkillValues_1; //技能1当前数值

    /// <summary>
    /// Level 0 yields a skill value of 0. The level is persisted under a key ending in the 1-based
    /// skill index, here 1.
    /// </summary>
    public int attr_SkillNormal_1;  //技能1当前等级
    /// <summary>
    /// Filled by DeployStar from the level-up row of the current star; NormalSkillCanUp compares
    /// the level against it.
    /// </summary>
    public int attr_CurrHighest_1;  //技能1当前阶段等级上限
    /// <summary>
    /// GetNextSkillValue returns 0 once the level reaches this value.
    /// </summary>
    public int attr_Highest_1;      //技能1最终进化等级
    public int attr_skillNeed_1;    //技能1等级上限

    public float attr_SkillValues_2; //技能2当前数值

    public int attr_SkillNormal_2;   //技能2当前等级
    public int attr_CurrHighest_2;     //技能2当前阶段等级上限
    public int attr_Highest_2;      //技能2最终进化等级
    public int attr_skillNeed_2;    //技能2等级上限

    public float attr_SkillValues_3; //技能3当前数值

    public int attr_SkillNormal_3;    //技能3当前等级
    public int attr_CurrHighest_3;     //技能3当前阶段等级上限
    public int attr_Highest_3;      //技能3最终进化等级
    public int attr_skillNeed_3;    //技能3等级上限

    public float attr_SkillValues_4; //技能4当前数值

    public int attr_SkillNormal_4;    //技能4等级
    public int attr_CurrHighest_4;     //技能4当前阶段等级上限
    public int attr_Highest_4;      //技能4最终进化等级
    public int attr_skillNeed_4;    //技能4等级上限

    /// <summary>
    /// The four skill rows are resolved in the constructor, in the order of
    /// roleData.skillNormal_ID.
    /// </summary>
    public Role_skill_Normal skill_n1;  //技能1表现
    public Role_skill_Normal skill_n2;  //技能2表现
    public Role_skill_Normal skill_n3;  //技能3表现
    public Role_skill_Normal skill_n4;  //技能4表现
    /// <summary>
    /// Left null when roleData.skillSpecial is 0 or negative.
    /// </summary>
    public Role_skill_Special skill_Special;  //特殊技能表现

    #endregion
    /// <summary>
    /// Keyed by skill template ID and overwritten entry by entry on every DeploySkillAttrValue, so
    /// repeated IDs in skillNormal_ID collapse into one entry.
    /// </summary>
    public Dictionary<int, NormalSkillElement> dicNoraml = new Dictionary<int, NormalSkillElement>();

    private int pieceNum;//英雄碎片
    public int PieceNum
    {
        get
        {
            // Reads storage on every access, so the count is never stale; an unsaved hero reports
            // 0.
            pieceNum = PlayerPrefs.GetInt(string.Format("{0}_{1}", CommonDefine.Prefs_RoleAttr_Piece, roleData.ID), 0);
            return pieceNum;
        }
    }
    /// <summary>
    /// 可升级显示
    /// </summary>
    public bool canLevelUp
    {
        get
        {
            // Uses the current star's level-up cost. For example, at star 2 with starMax 5 and a
            // cost of 30, the result is true once 30 or more pieces are held.
            return (attr_Star < roleData.starMax && PieceNum >= levelUpData.pieceNum);
        }
    }
    /// <summary>
    /// 可解锁的英雄
    /// </summary>
    public bool canUnlock
    {
        get
        {
            // Compares against roleData.pieceNum, the unlock cost, not the level-up cost used by
            // canLevelUp.
            return (!IsUnLock) && (PieceNum >= roleData.pieceNum);
        }
    }
    /// <summary>
    /// 是否已解锁
    /// </summary>
    public bool IsUnLock
    {
        get
        {
            // The key joins prefix and ID with no separator, unlike the piece and star keys;
            // SetIsUnLock builds the same string, so both must stay in step.
            return ModulePrefs.GetBool(string.Format("{0}{1}", CommonDefine.Prefs_RoleUnlocked_, roleData.ID), false);
        }
    }
    public void SetIsUnLock(bool mValue)
    {
        ModulePrefs.SetBool(string.Format("{0}{1}", CommonDefine.Prefs_RoleUnlocked_, roleData.ID), mValue);
    }
    public bool IsMaxStar
    {
        get
        {
            return attr_Star >= roleData.starMax;
        }
    }
    public bool IsunLock_skillSpecial
    {
        get
        {
            // An unlock star of 0 means the hero has no special-skill unlock, so the result is
            // false at any star.
            return attr_Star >= roleData.unLock_skillSpecial_Star && roleData.unLock_skillSpecial_Star != 0;
        }
    }
    /// <summary>
    /// 是否是特殊技能解锁星级
    /// </summary>
    public bool IsNewSkillStar
    {
        get
        {
            // True only at exactly the unlock star, unlike IsunLock_skillSpecial, which stays true
            // above it.
            return attr_Star == roleData.unLock_skillSpecial_Star && roleData.unLock_skillSpecial_Star != 0;
        }
    }
    public RoleDataElement(Role_Role mRole)
    {
        // 初始化配置数据
        this.roleData = mRole;

        //初始解锁
        if (roleData.defaultUnlocking == 1 && !IsUnLock)
        {
            // Writes only when the flag is not yet set, so a saved unlock is never rewritten.
            SetIsUnLock(true);
        }
        // Falls back to the config's starDefault for a hero with no saved star.
        attr_Star = PlayerPrefs.GetInt(string.Format("{0}_{1}", CommonDefine.Prefs_RoleAttr_Star, roleData.ID), roleData.starDefault);
        // Must follow the star load, because GetLevelUpData matches rows on attr_Star.
        DeployStar();

        // skillNormal_ID must hold at least four ';'-separated integers; fewer entries throw on
        // indexing and non-numeric entries make int.Parse throw.
        string[] skillIds = roleData.skillNormal_ID.Split(';');
        skill_n1 = ZEntity<LocalModelManager>.GetEntity().GetRole_skill_NormalModelInstance().GetElementById(int.Parse(skillIds[0]));
        skill_n2 = ZEntity<LocalModelManager>.GetEntity().GetRole_skill_NormalModelInstance().GetElementById(int.Parse(skillIds[1]));
        skill_n3 = ZEntity<LocalModelManager>.GetEntity().GetRole_skill_NormalModelInstance().GetElementById(int.Parse(skillIds[2]));
        skill_n4 = ZEntity<LocalModelManager>.GetEntity().GetRole_skill_NormalModelInstance().GetElementById(int.Parse(skillIds[3]));

        //初始等级
        string[] defaultLevels = roleData.skillNormal_DefLevel.Split(';');

        // Each saved level is keyed by prefix, hero ID and 1-based skill index, with the config
        // default as fallback.
        attr_SkillNormal_1 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, 1), int.Parse(defaultLevels[0]));
        attr_SkillNormal_2 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, 2), int.Parse(defaultLevels[1]));
        attr_SkillNormal_3 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, 3), int.Parse(defaultLevels[2]));
        attr_SkillNormal_4 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, 4), int.Parse(defaultLevels[3]));

        // Needs skill_n1..4 and all four levels set first, because the values are looked up from
        // those rows.
        DeploySkillAttrValue();

        if (roleData.skillSpecial > 0)
        {
            skill_Special = ZEntity<LocalModelManager>.GetEntity().GetRole_skill_SpecialModelInstance().GetElementById(roleData.skillSpecial);
        }
    }

    /// <summary>
    /// Overwrites the stored count outright, while AddPiece adds to the current count.
    /// </summary>
    public void SetPieceNum(int mValue)
    {
        PlayerPrefs.SetInt(string.Format("{0}_{1}", CommonDefine.Prefs_RoleAttr_Piece, roleData.ID), mValue);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshRolePiece, roleData.ID);
    }
    /// <summary>
    /// 当前升级需要的属性值
    /// </summary>
    private void DeployStar()
    {
        // If no level-up row matches, levelUpData is null and the Split below throws.
        levelUpData = GetLevelUpData();
        // skill_CurrHighest and skill_Highest must each hold at least four ';'-separated integers.
        string[] currHighestLevels = levelUpData.skill_CurrHighest.Split(';');
        attr_CurrHighest_1 = int.Parse(currHighestLevels[0]);
        attr_CurrHighest_2 = int.Parse(currHighestLevels[1]);
        attr_CurrHighest_3 = int.Parse(currHighestLevels[2]);
        attr_CurrHighest_4 = int.Parse(currHighestLevels[3]);
        string[] highestLevels = levelUpData.skill_Highest.Split(';');
        attr_Highest_1 = int.Parse(highestLevels[0]);
        attr_Highest_2 = int.Parse(highestLevels[1]);
        attr_Highest_3 = int.Parse(highestLevels[2]);
        attr_Highest_4 = int.Parse(highestLevels[3]);
    }
    /// <summary>
    /// 部署技能属性
    /// </summary>
    private void DeploySkillAttrValue()
    {
        // The value is looked up at index level-1, clamped into the list. With skillValue
        // "1.5;2;2.5", level 2 gives 2 and level 5 clamps index 4 to 2, giving 2.5.
        attr_SkillValues_1 = attr_SkillNormal_1 == 0 ? 0 : skill_n1.skillValue.ListStringToFloat(';')[Mathf.Clamp(attr_SkillNormal_1 - 1, 0, skill_n1.skillValue.ListStringToFloat(';').Count - 1)];
        attr_SkillValues_2 = attr_SkillNormal_2 == 0 ? 0 : skill_n2.skillValue.ListStringToFloat(';')[Mathf.Clamp(attr_SkillNormal_2 - 1, 0, skill_n2.skillValue.ListStringToFloat(';').Count - 1)];
        attr_SkillValues_3 = attr_SkillNormal_3 == 0 ? 0 : skill_n3.skillValue.ListStringToFloat(';')[Mathf.Clamp(attr_SkillNormal_3 - 1, 0, skill_n3.skillValue.ListStringToFloat(';').Count - 1)];
        attr_SkillValues_4 = attr_SkillNormal_4 == 0 ? 0 : skill_n4.skillValue.ListStringToFloat(';')[Mathf.Clamp(attr_SkillNormal_4 - 1, 0, skill_n4.skillValue.ListStringToFloat(';').Count - 1)];

        // Rebuilds dicNoraml for every ID in the string, which may be more than four.
        // defaultLevels needs at least as many entries as skillIds.
        int[] skillIds = roleData.skillNormal_ID.ListStringToInt(';').ToArray();
        int[] defaultLevels = roleData.skillNormal_DefLevel.ListStringToInt(';').ToArray();
        for (int i = 0; i < skillIds.Length; i++)
        {
            int tid = skillIds[i];
            // Rereads the level from storage rather than the fields. This matches because
            // UpNormalSkill saves before calling this method.
            int ilevel = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, i + 1), defaultLevels[i]);
            Role_skill_Normal skill_n = ZEntity<LocalModelManager>.GetEntity().GetRole_skill_NormalModelInstance().GetElementById(tid);
            NormalSkillElement nse = new NormalSkillElement(skill_n, ilevel);
            dicNoraml[nse.template.ID] = nse;
        }
    }
    /// <summary>
    /// Levels are 1-based, so indexing by the current level gives the next level's value. With
    /// level 2, cap 5 and values "1;2;3;4;5", the result is 3. Indexes outside 1..4 and levels at
    /// or above the final cap give 0.
    /// </summary>
    public float GetNextSkillValue(int mIndex)
    {
        switch (mIndex)
        {
            case 1:
                return attr_SkillNormal_1 >= attr_Highest_1 ? 0 : skill_n1.skillValue.ListStringToFloat(';')[attr_SkillNormal_1];
            case 2:
                return attr_SkillNormal_2 >= attr_Highest_2 ? 0 : skill_n2.skillValue.ListStringToFloat(';')[attr_SkillNormal_2];
            case 3:
                return attr_SkillNormal_3 >= attr_Highest_3 ? 0 : skill_n3.skillValue.ListStringToFloat(';')[attr_SkillNormal_3];
            case 4:
                return attr_SkillNormal_4 >= attr_Highest_4 ? 0 : skill_n4.skillValue.ListStringToFloat(';')[attr_SkillNormal_4];
        }
        return 0;
    }
    /// <summary>
    /// 获取当前升级数据
    /// </summary>
    /// <returns></returns>
    private Role_LevelUP GetLevelUpData()
    {
        // Linear scan of the whole level-up table; the first row whose roleType and star both
        // match wins.
        for (int i = 0; i < ZEntity<LocalModelManager>.GetEntity().GetRole_LevelUPModelInstance().GetAllElements().Count; i++)
        {
            Role_LevelUP levelUp = ZEntity<LocalModelManager>.GetEntity().GetRole_LevelUPModelInstance().GetAllElements()[i];
            if (levelUp.roleType == roleData.roleType && levelUp.roleStar == attr_Star)
            {
                return levelUp;
            }
        }
        return null;
    }
    /// <summary>
    /// 获取英雄碎片（主动）
    /// </summary>
    /// <param name="mNum"></param>
    public void AddPiece(int mNum)
    {
        // Read, add, then write, so a negative mNum subtracts pieces.
        PlayerPrefs.SetInt(string.Format("{0}_{1}", CommonDefine.Prefs_RoleAttr_Piece, roleData.ID), PieceNum + mNum);//存碎片
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshRolePiece, roleData.ID);
    }
    public bool DoUnlock()
    {
        // Succeeds whenever enough pieces are held, without checking IsUnLock. On false, nothing
        // is changed or sent.
        int rest = this.PieceNum - roleData.pieceNum;
        if (rest >= 0)
        {
            SetIsUnLock(true);
            SetPieceNum(rest);//扣碎片
            // The event goes out after the flag and pieces are saved, so listeners read the
            // updated state.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUnlock, roleData.ID);
            ModuleManager.GetExcelDataModule().ResolveRole(roleData.ID);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Role_Compose, roleData.ID.ToString());
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_JieSuo_Role", 1);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 解锁英雄
    /// </summary>
    /// <returns></returns>
    public void DoUnlock_Role()
    {
        // Grants the unlock with no piece check or deduction, and sends no analytics or sound,
        // unlike DoUnlock.
        SetIsUnLock(true);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUnlock, roleData.ID);
        ModuleManager.GetExcelDataModule().ResolveRole(roleData.ID);
    }
    public bool DoStarUp()
    {
        // The cost is taken from the current star's row before RealStarUp replaces levelUpData
        // with the next star's row. At starMax, RealStarUp returns false and no pieces are taken.
        int rest = this.PieceNum - levelUpData.pieceNum;
        if (rest >= 0 && RealStarUp())
        {
            SetPieceNum(rest);//扣碎片
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleStarUp, roleData.ID);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Role_Levelup, roleData.ID.ToString());
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_arena_jingle_01_sound", 1);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 真正升星命令
    /// </summary>
    /// <returns></returns>
    private bool RealStarUp()
    {
        if (attr_Star < roleData.starMax)
        {
            // Raising the star and then running DeployStar refreshes the stage caps. Skill values
            // are not recomputed, because they depend only on the levels.
            attr_Star++;
            DeployStar();
            PlayerPrefs.SetInt(string.Format("{0}_{1}", CommonDefine.Prefs_RoleAttr_Star, roleData.ID), attr_Star);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 提升技能等级
    /// </summary>
    /// <param name="mIndex"></param>
    public void UpNormalSkill(int mIndex)
    {
        // The increment is unconditional; NormalSkillCanUp is the separate check against the stage
        // cap. An index outside 1..4 changes no level, yet the sound still plays and the values
        // are recomputed.
        switch (mIndex)
        {
            case 1:
                attr_SkillNormal_1 += 1;
                PlayerPrefs.SetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, 1), attr_SkillNormal_1);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill, roleData.ID);
                break;
            case 2:
                attr_SkillNormal_2 += 1;
                PlayerPrefs.SetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, 2), attr_SkillNormal_2);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill, roleData.ID);
                break;
            case 3:
                attr_SkillNormal_3 += 1;
                PlayerPrefs.SetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, 3), attr_SkillNormal_3);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill, roleData.ID);

                break;
            case 4:
                attr_SkillNormal_4 += 1;
                PlayerPrefs.SetInt(string.Format("{0}_{1}_{2}", CommonDefine.Prefs_RoleAttr_SkillNormal, roleData.ID, 4), attr_SkillNormal_4);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill, roleData.ID);

                break;
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_available_01_sound", 1);
        // Refreshes the attr_SkillValues fields and dicNoraml from the level just saved.
        DeploySkillAttrValue();
    }
    /// <summary>
    /// 技能是否能提升
    /// </summary>
    /// <param name="mIndex"></param>
    /// <returns></returns>
    public bool NormalSkillCanUp(int mIndex)
    {
        switch (mIndex)
        {
            case 1:
                // Compares against the stage cap of the current star, not the final cap in
                // attr_Highest.
                return attr_SkillNormal_1 < attr_CurrHighest_1;
            case 2:
                return attr_SkillNormal_2 < attr_CurrHighest_2;
            case 3:
                return attr_SkillNormal_3 < attr_CurrHighest_3;
            case 4:
                return attr_SkillNormal_4 < attr_CurrHighest_4;
        }
        return false;
    }
    /// <summary>
    /// 是否有可解锁的英雄（或升星）
    /// </summary>
    /// <returns></returns>
    public bool HaveCanUnlock()
    {
        if ((canUnlock || canLevelUp))
        {
            // canLevelUp already implies this check, but canUnlock does not, so a locked hero
            // already at starMax reports false.
            if (this.attr_Star < roleData.starMax)
            {
                return true;
            }
        }
        return false;
    }

}
/// <summary>
/// Captures a level when it is built; later level changes appear only after DeploySkillAttrValue
/// rebuilds the entry.
/// </summary>
public class NormalSkillElement
{
    public int level;
    public Role_skill_Normal template;
    private float[] levelValues;
    public NormalSkillElement(Role_skill_Normal mSkill, int mLevel)
    {
        template = mSkill;
        level = mLevel;
        // Parses the value list once in the constructor, so GetValue does no string work.
        levelValues = template.skillValue.ListStringToFloat(';').ToArray();
    }
    public float GetValue()
    {
        if (level <= 0)
        {
            return 0;
        }
        // Unlike DeploySkillAttrValue, nothing is clamped here, so level must lie in
        // 1..levelValues.Length. Level 3 reads levelValues[2].
        return levelValues[level - 1];
    }
}
