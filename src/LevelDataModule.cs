/*
 * Builds the chapter and level model from the Cannon_chapter and Cannon_level tables and tracks
 * the player's place and progress. The constructor groups levels under chapters and reads each
 * level's unlock flag from ModulePrefs. It also restores the saved level index. A level's state is
 * one of Lock, Locking or UnLocked. It is worked out from its own unlock flag and those of its
 * prerequisite levels. Clearing a level saves its score and unlocks it. The cached next-level ID
 * is then recomputed. ModuleManager gives static access to this module and the other data modules.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// Chapter ID to chapter element; each chapter holds its levels in table order.
    /// </summary>
    public Dictionary<int, ChapterDataElement> chapterDic = new Dictionary<int, ChapterDataElement>();
    /// <summary>
    /// Not read back from prefs by this module, so it starts at 1 on every launch.
    /// </summary>
    public int curChapter = 1;
    public int curLvl_Index = 1;
    public bool isSelectingLVL = false;		//判断是否正在选关



    /// <summary>
    /// In-memory mirror of the "Chapter_ID_{ID}" prefs keys; SaveLevelID updates both together.
    /// </summary>
    private Dictionary<int, bool> dicUnLockLevel = new Dictionary<int, bool>();        //是否解锁了这个关卡 key(关卡自身id)   value(当前是否解锁.)
    public IList<LocalModels.Bean.Cannon_level> levelList;

    public LevelDataModule()
    {
        IList<LocalModels.Bean.Cannon_chapter> chapterList = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetCannon_chapterModelInstance().GetAllElements();
        for (int i = 0; i < chapterList.Count; i++)
        {
            chapterDic[chapterList[i].ID] = new ChapterDataElement(chapterList[i]);
        }

        levelList = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetCannon_levelModelInstance().GetAllElements();
        for (int i = 0; i < levelList.Count; i++)
        {
            // A level joins the chapter whose ID equals its shopID; a level with no such chapter
            // is skipped here but still gets an unlock entry below.
            if (chapterDic.ContainsKey(levelList[i].shopID))
            {
                chapterDic[levelList[i].shopID].AddLvl(new LevelDataElement(levelList[i]));
            }

            string keyName = string.Format("Chapter_ID_{0}", levelList[i].ID);
            // Unlock state is the key's presence, not its value.
            dicUnLockLevel[levelList[i].ID] = ModulePrefs.HasKey(keyName);

        }

        curLvl_Index = ModulePrefs.GetInt("curLvl_Index", 1);
    }



    /// <summary>
    /// 获取当前章节索引_关卡索引
    /// </summary>
    public string CurrChapter_LevelID
    {
        get
        {
            // For example chapter 1, index 3 gives "1_3".
            return curChapter + "_" + curLvl_Index;
        }
    }


    private GameDataModule GameDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }


    public string GetName()
    {
        return DataNames.LEVEL;
    }


    public void OperateEvent(ZEventData eventObject)
    {
    }


    public void RegisterEvents(ZEventManager eventSystem)
    {
    }



    /// <summary>
    /// 获取当前关卡的章节数据
    /// </summary>
    public ChapterDataElement GetChapterDataElement(int chapter)
    {
        return chapterDic.ContainsKey(chapter) ? chapterDic[chapter] : null;
    }




    /// <summary>
    /// 获取当前游戏保存的数据章节
    /// </summary>
    public ChapterDataElement GetCurrChapterDataElement()
    {

        return chapterDic.ContainsKey(curChapter) ? chapterDic[curChapter] : null;
    }


    /// <summary>
    /// 获取当前游戏数据关卡
    /// </summary>
    public LevelDataElement GetCurrentLevelElement()
    {
        return GetLevelDataElement(curChapter,curLvl_Index);
    }

    /// <summary>
    /// 获取当前游戏数据关卡
    /// </summary>
    public LevelDataElement GetLevelDataElement(int chapter ,int lvl_index)
    {
        // Throws KeyNotFoundException for an unknown chapter; returns null when that chapter has
        // no level with this index.
        return chapterDic[chapter].listLevel.Find(it => it.data.index == lvl_index);
    }


    /// <summary>
    /// 判断某个关卡id是否解锁
    /// </summary>
    public bool IsUnLockLevel(int ID)
    {
        // IDs of 0 or less count as unlocked, which lets prerequisite lists use them as "no
        // requirement".
        if (ID <= 0) return true;
        // Throws KeyNotFoundException for an ID not in the level table.
        return dicUnLockLevel[ID];
    }

    /// <summary>
    /// 判断某个道具是否解锁
    /// </summary>
    public bool IsUnLockItem(PropsDataModule.PropType type)
    {
        // Key uses the enum's numeric value, for example SlowTime gives "IsUnLockItem_3"; only the
        // key's presence matters.
        string keyName = "IsUnLockItem_" + (int)type;
        return ModulePrefs.HasKey(keyName);
    }


    /// <summary>
    /// 关卡通关  保存关卡
    /// 解锁关卡 只会被这里保存时 解锁本关卡id
    /// </summary>
    public void SaveLevelID(int ID)
    {
        // The dictionary is updated before GetNextLevelID runs, so the just-cleared level already
        // counts as unlocked when the next one is chosen.
        dicUnLockLevel[ID] = true;
        string keyName = string.Format("Chapter_ID_{0}", ID);
        ModulePrefs.SetInt(keyName, 1);
        mNextLevelID = GetNextLevelID();
    }

    /// <summary>
    /// 判断本章最后一关是否已经解锁  如果没有即不能进行下一关
    /// </summary>
    public bool IsUnLockLastLvl_CurChapter()
    {
        return IsUnLockLastLvl(curChapter);
    }

    /// <summary>
    /// 判断本章最后一关是否已经解锁  如果没有即不能进行下一关
    /// </summary>
    bool IsUnLockLastLvl(int chapterID)
    {
        // Max throws InvalidOperationException if the chapter has no levels.
        int maxIndex = chapterDic[chapterID].listLevel.Max(it => it.data.index);
        LevelDataElement lastLevel = GetLevelDataElement(chapterID, maxIndex);
        return IsUnLockLevel(lastLevel.data.ID);
    }


    /// <summary>
    /// 判断当前关卡是否有下一关
    /// </summary>
    public bool IsHasNextLvl()
    {
        // Looks only inside the current chapter, so the last level of a chapter reports no next
        // level.
        int nextIndex = curLvl_Index + 1;

        LevelDataElement nextLevel = GetLevelDataElement(curChapter, nextIndex);
        return nextLevel != null;
    }


    /// <summary>
    /// 这个是显示进度  策划保证关卡下一关都是直接开放的
    /// </summary>
    /// <returns>The next level I.</returns>
    public int GetNextLevelID()
    {
        // Scans the current chapter in table order and returns the first level whose prerequisites
        // are all unlocked but which is itself not yet unlocked. It returns -1 when none is in
        // that state, and throws if the current chapter is missing.
        for (int i = 0; i < GetCurrChapterDataElement().listLevel.Count; i++)
        {
            if (GetCurrChapterDataElement().listLevel[i].GetLVL_Process() == (int)LevelDataElement.Level_State.Locking)
            {
                return GetCurrChapterDataElement().listLevel[i].data.ID;
            }
        }

        return -1;
    }



    //因为连续的进入下一关会出现问题,所以得加中间量
    int mNextLevelID;
    /// <summary>
    /// Returns the cached value without recomputing it.
    /// </summary>
    public int GetNextLevelIDForce() { return mNextLevelID; }
    public void RefreshNextLevelID() { mNextLevelID = GetNextLevelID(); }



    /// <summary>
    /// 开始下一关
    /// </summary>
    public void StartNextLvl()
    {
        int nextIndex = curLvl_Index + 1;
        LevelDataElement nextLevel = GetLevelDataElement(curChapter, nextIndex);

        // Without a next level nothing changes and no event is sent.
        if (nextLevel != null)//有下一关
        {
            curLvl_Index = nextIndex;
            // The index is persisted before the event fires, so a handler that reloads from prefs
            // sees the new level.
            ModulePrefs.SetInt("curLvl_Index", curLvl_Index);
            // Payload is "chapter|index", for example "1|4".
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, curChapter + "|" + curLvl_Index);
        }
    }


    /// <summary>
    /// 重新开始本关
    /// </summary>
    public void RestartCurLvl()
    {
        // Sends the same event and payload format as StartNextLvl but keeps the current index.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, curChapter + "|" + curLvl_Index);
    }


    /// <summary>
    /// 判断第一关是否已经解锁了
    /// 这个会暂时的配合一下 别的解锁剧情
    /// </summary>
    /// <returns><c>true</c>, if clear first level was ised, <c>false</c> otherwise.</returns>
    public bool IsClearFirstLevel()
    {
        // GetLevelAsIndex falls back to the chapter's first level when index 1 is absent; a
        // missing chapter 1 gives a NullReferenceException.
        return IsUnLockLevel(GetChapterDataElement(1).GetLevelAsIndex(1).data.ID);
    }


    /// <summary>
    /// 判断是否第一次点击关卡
    /// </summary>
    public bool IsFirstClickLevel()
    {
        // Reads false until SaveClickLevel has stored true.
        return ModulePrefs.GetBool(CommonDefine.Prefs_IsFirstClickLevel, false);
    }


    /// <summary>
    /// 保存了第一次点击关卡
    /// </summary>
    public void SaveClickLevel()
    {
        ModulePrefs.SetBool(CommonDefine.Prefs_IsFirstClickLevel, true);
    }


}



/// <summary>
/// 章节数据
/// </summary>
public class ChapterDataElement
{
    public List<LevelDataElement> listLevel = new List<LevelDataElement>();      //关卡数据信息
    public LocalModels.Bean.Cannon_chapter data;                                   //章节配置信息

    public ChapterDataElement(LocalModels.Bean.Cannon_chapter mData)
    {
        this.data = mData;
    }

    /// <summary>
    /// 添加关卡信息
    /// </summary>
    public void AddLvl(LevelDataElement l)
    {
        listLevel.Add(l);
    }

    /// <summary>
    /// 根据Index返回关卡数据
    /// </summary>
    public LevelDataElement GetLevelAsIndex(int mIndex)
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                return listLevel[i];
            }
        }
        // Falls back to the first level instead of null; throws ArgumentOutOfRangeException if the
        // chapter has no levels.
        return listLevel[0];
    }

    /// <summary>
    /// 根据Index返回关卡数据
    /// </summary>
    public LevelDataElement GetLevelAsIndexNew(int mIndex)
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                return listLevel[i];
            }
        }
        // Unlike GetLevelAsIndex, a missing index gives null.
        return null;
    }

    public LevelDataElement GetLevelAsIndexOrNull(int mIndex)
    {

        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                return listLevel[i];
            }
        }
        return null;
    }
}
/// <summary>
/// 关卡数据
/// </summary>
public class LevelDataElement
{
    /// <summary>
    /// GetLVL_Process returns these as ints (Lock 0, Locking 1, UnLocked 2), so their order must
    /// not change.
    /// </summary>
    public enum Level_State    //关卡状态
    {
        Lock,    //加锁状态
        Locking, //解锁条件完成，
        UnLocked
    }
    public int score;  //积分
    public LocalModels.Bean.Cannon_level data;

    //根据表格数据计算左右对应的关卡
    private string[] levels;
    /// <summary>
    /// Filled from startAndEndMap in the constructor; for example "1,2;3,4" gives start {"1","2"}
    /// and end {"3","4"}.
    /// </summary>
    private string[] starLevels;
    private string[] endLevels;

    public LevelDataElement(LocalModels.Bean.Cannon_level mData)
    {
        this.data = mData;
        levels = data.map.Split(',');


        //把根据表格关卡信息得到左右关卡
        starLevels = data.startAndEndMap.Split(';')[0].Split(',');
        // startAndEndMap must contain ';', or index 1 is out of range and construction throws.
        endLevels = data.startAndEndMap.Split(';')[1].Split(',');

        //关卡数据初始化
        string keyChapterName = string.Format("Chapter_ID_{0}_Data", data.ID);
        // Restores the saved score only if this level has stored data.
        if (ModulePrefs.HasKey(keyChapterName))
        {
            SetData(ModulePrefs.GetString(keyChapterName, string.Empty));
        }
    }

    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }


    private ChapterDataElement CD
    {
        get
        {
            // Finds the owning chapter through LevelDM by this level's shopID, the same link the
            // constructor of LevelDataModule uses.
            return GetGameDataModule().LevelDM.GetChapterDataElement(data.shopID);
        }
    }

    #region 获取关卡
    public string[] GetLevels()
    {
        return levels;
    }

    public string[] GetStartLevels()
    {
        return starLevels;
    }

    public string[] GetEndLevels()
    {
        return endLevels;
    }
    #endregion

    /// <summary>
    /// 保存元素数据
    /// </summary>
    public void SaveData()
    {
        string keyName = string.Format("Chapter_ID_{0}_Data", data.ID);
        // Saves "ID|score" under "Chapter_ID_{ID}_Data"; for example level 12 with score 75 stores
        // "12|75".
        ModulePrefs.SetString(keyName, GetData());
        // Saving a result also unlocks this level and refreshes the cached next-level ID.
        GetGameDataModule().LevelDM.SaveLevelID(data.ID);


        // The message ID is the constant with "XXX" replaced by this level's ID.
        UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Complete.Replace("XXX", data.ID.ToString()));
        UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_tongguo_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_tongguo_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
    }

    //转化为字符串保存数据

    private string GetData()
    {
        return string.Format("{0}|{1}", data.ID, score);
    }
    //解析字符串转换为数据

    private void SetData(string savedData)
    {
        if (string.IsNullOrEmpty(savedData))
        {
            return;
        }

        string[] fields = savedData.Split('|');
        // Only the score field is read back; the ID field is ignored. A value without '|' makes
        // this throw.
        score = int.Parse(fields[1]);
    }

    #region 积分数据相关

    /// <summary>
    /// //获得应有的星星数量
    /// </summary>
    public int GetMaxStarIcon()
    {
        // Thresholds are strict: 101 or more gives 3 stars, 51 to 100 gives 2, 11 to 50 gives 1,
        // and 10 or less gives 0. For example 50 gives 1 and 51 gives 2.
        if (score > 100) return 3;
        if (score > 50) return 2;
        if (score > 10) return 1;
        return 0;
    }
    #endregion

    /// <summary>
    /// 判断是否可以解锁
    /// </summary>
    public int GetLVL_Process()
    {
        if (GetGameDataModule().LevelDM.IsUnLockLevel(data.ID)) return (int)Level_State.UnLocked;   //如果本关已经解锁

        //如果本关没有解锁  需要计算出前置关卡是否是解锁状态
        string[] preposeID = data.preposeID.Split(',');
        for (int i = 0; i < preposeID.Length; i++)
        {
            int id = int.Parse(preposeID[i]);
            // For example preposeID "3,4" with 3 unlocked and 4 locked returns Lock.
            if (!GetGameDataModule().LevelDM.IsUnLockLevel(id)) return (int)Level_State.Lock;      //只要有一个前置关卡不是解锁，则本关为锁状态
        }

        return (int)Level_State.Locking;      // 本关处在解锁状态  树中暂时显示为闪烁
    }

    /// <summary>
    /// 获取关卡背景图片
    /// </summary>
    /// <returns>The back ground name.</returns>
    public string GetBackGroundName()
    {
        // BackGroundName holds "name,number"; for example "x,5" gives "x" here and 5 from
        // GetLevelName.
        return data.BackGroundName.Split(',')[0];   
    }

    /// <summary>
    /// 获取当前关的关卡名  为了显示UI更好的效果的
    /// </summary>
    /// <returns>The level name.</returns>
    public int GetLevelName()
    {
		// Throws if there is no second field or it is not an integer.
		return int.Parse(data.BackGroundName.Split(',')[1]);
    }
}


/// <summary>
/// Static shortcuts that fetch data modules from the ZDataSystemController entity by their
/// DataNames key, plus the game state from GameApp.
/// </summary>
public class ModuleManager
{
    public static GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    public static ReadExcelDataModule GetExcelDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ReadExcelDataModule>(DataNames.ExcelDataModule);
    }

    public static ChestDataModule GetChestDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ChestDataModule>(DataNames.Chest);
    }

    public static RankingDataModule GetRankingDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<RankingDataModule>(DataNames.RankingDataModule);
    }

    public static GameState GetGameState
    {
        get
        {
            return ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME);
        }
    }

    public static ZGameController GetGameController
    {
        get
        {
            if (GetGameState != null)
                return GetGameState.GetGameController;
            // Null when no game state is registered, so callers must check before using the
            // controller.
            return null;
        }
    }



    public static RoleDataModule GetRoleDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<RoleDataModule>(DataNames.Role);
    }



    public static TurntableDataModule GetTurntableDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<TurntableDataModule>(DataNames.TurntableDataModule);
    }


    public static BoxDataModule GetBoxDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
    }


    public static LadderDataModule GetLadderDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LadderDataModule>(DataNames.LadderDataModule);
    }



    public static ShopDataModule GetShopDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
    }


    public static LevelDataModule GetLevelDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LevelDataModule>(DataNames.LEVEL);
    }


    public static PropsDataModule GetPropsDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<PropsDataModule>(DataNames.Props);
    }
}
