/*
 * Keeps the player's box state: a gated drop roll whose chance rises with each call and which
 * picks the next box type from a fixed cycle, a set of saved box slots with lock states and
 * timers, and the reward roll for an opened box. InitBoxData must run first, because it loads the
 * slots from ModulePrefs and widens the type cycle to the whole boxTypes array, and most slot
 * methods index boxColumnDatas directly. Slot changes are written back through SaveBoxColumnData,
 * which saves every slot as one string. GetBoxReward reads the Box_Sheet1 and RandItemIDs_Sheet1
 * tables, splits amounts with GetRandNum and picks items by weight with GetRandValue.
 * SaveBoxRewarData then pays the resulting list out through ViewTools.DoAward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LocalModels;
using LocalModels.Bean;
using System.Linq;

/// <summary>
/// One box slot; a boxID of 0 marks the slot empty, and OpenBoxColumnData returns a slot to that
/// state.
/// </summary>
public class BoxDataInfo
{
    public int boxID = 0;
    /// <summary>
    /// Saved as its integer value in the slot string, so Lock is 0, Unlocking 1 and UnLocked 2;
    /// reordering these would misread data already saved.
    /// </summary>
    public enum BoxStateType{ Lock,Unlocking,UnLocked}
    /// <summary>
    /// 剩余时间
    /// </summary>
    public int leftTime = 0;
    public BoxStateType unlockState = BoxStateType.Lock;

    public bool isExist
    {
        get
        {
            return boxID != 0;
        }
    }
}
/// <summary>
/// One rolled reward line, an Item_Award id and an amount; GetBoxReward always puts item 1 first in
/// its list.
/// </summary>
public class BoxReward
{
    /// <summary>
    /// 物品id
    /// </summary>
    public int itemID;
    public int num;
}
/// <summary>
/// One fixed reward entry parsed from a Box_Sheet1 row: num is the amount to split, randID names
/// the RandItemIDs_Sheet1 pool to draw from, and arrLimitUp caps how many parts the amount is split
/// into.
/// </summary>
public class BoxFixedRewardInfo
{
    /// <summary>
    /// 奖励类型
    /// </summary>
    public AwardType type;
    public int num;
    /// <summary>
    /// 随机条id
    /// </summary>
    public int randID;
    /// <summary>
    /// 数组 限制个数
    /// </summary>
    public int arrLimitUp;
    public string Name
    {
        get
        {
            return ViewTools.GetAwardTypeName(type);
        }
    }
}
public class BoxDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// Gate for GetBox; while it is false no box is rolled and getBoxP does not grow.
    /// </summary>
    public bool IsCanGetBox = false;
    public bool IsOpenedBoxDetial = false;

    /// <summary>
    /// Accumulated drop chance in percent; it grows by addGetBoxP on each gated GetBox call and
    /// drops by 100 after a hit, so it can go negative.
    /// </summary>
    public int getBoxP = 0;
    /// <summary>
    /// Position in boxTypes of the next box to give, kept in ModulePrefs under
    /// key_box_lastBoxIndex.
    /// </summary>
    int lastBoxIndex = 0;
    public int curGetBoxType;
    public int showBoxID;
    const int addGetBoxP = 8;  //功能开保箱概率
    const int leastP = 16;  //概率下限

    /// <summary>
    /// 保存的宝箱的顺序
    /// </summary>
    const string key_box_lastBoxIndex = "BoxGetIndex";

    //掉落宝箱的类型顺序
    public int[] boxTypes = new int[] { 3,2,3,1,3,3,3,2,3,3,3,3,2,3,3,3,3,2,3,2,3,3,3,1,3,3,3,3,3,2,3,3,3,2,3,3,2,3,3,3};
    /// <summary>
    /// Wrap point for lastBoxIndex; it stays 3 until InitBoxData sets it to boxTypes.Length, so
    /// before that only the first three entries cycle.
    /// </summary>
    int maxBoxNum = 3;

    /// <summary>
    /// 存储的四组宝箱
    /// </summary>
    public const int boxColumnNum = 4;
    /// <summary>
    /// Null until InitBoxData loads it; the slot lookups below index it without a null check,
    /// except GetBoxDataInfo and SaveBoxColumnData.
    /// </summary>
    public BoxDataInfo[] boxColumnDatas;
    const string key_BoxColumn = "BoxColumnInfo";

    /// <summary>
    /// Makes InitBoxData run once, so later calls keep the in-memory slots instead of reloading
    /// them from prefs.
    /// </summary>
    bool isInitBoxed = false;

    /// <summary>
    /// Restores the cycle position only; slots are loaded later by InitBoxData.
    /// </summary>
    public BoxDataModule()
    {
        lastBoxIndex = ModulePrefs.GetInt(key_box_lastBoxIndex, 0);
    }

    GameDataModule GameDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }
    /// <summary>
    /// 打开宝箱栏
    /// </summary>
    /// <param name="index"></param>
    public void OpenBoxColumnData(int index)
    {
        // Empties the slot by zeroing boxID and sets it back to Lock, then saves all slots;
        // leftTime keeps its stored value.
        boxColumnDatas[index].boxID = 0;
        boxColumnDatas[index].unlockState = BoxDataInfo.BoxStateType.Lock;
        SaveBoxColumnData();
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public string GetName()
    {
        return DataNames.BoxDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void InitBox()
    {
        // Rolls once and keeps the result, 0 for no box, until ClearCurTempBoxState resets it.
        curGetBoxType = GetBox();
    }

    public void ClearCurTempBoxState()
    {
        curGetBoxType = 0;
    }

    public int GetBox()
    {
        if (!IsCanGetBox)
        {
            return 0;
        }
        int boxType = 0;

        // The chance climbs 8 points per call; starting from 0, the first two calls reach 8 and 16
        // and return 0, and the third rolls at 24%.
        getBoxP += addGetBoxP;
        if (getBoxP <= leastP)
        {
            return boxType;
        }
        // Integer Random.Range excludes the upper bound, so roll is 0 to 99 and any getBoxP above
        // 99 always hits.
        int roll = UnityEngine.Random.Range(0, 100);

        if (roll < getBoxP)
        {
            boxType = boxTypes[lastBoxIndex];
            // Subtracting 100 rather than resetting carries the surplus forward: a hit at 24
            // leaves -76, so the next eleven calls return 0 and the twelfth rolls at 20%.
            getBoxP -= 100;

            // Advances through the cycle, wrapping to 0 at maxBoxNum, and saves the position at
            // once so the order survives a restart.
            if (lastBoxIndex + 1 >= maxBoxNum)
            {
                lastBoxIndex = 0;
            }
            else
            {
                lastBoxIndex++;
            }
            ModulePrefs.SetInt(key_box_lastBoxIndex, lastBoxIndex);

        }

        return boxType;
    }

    public void InitBoxData()
    {
        if (isInitBoxed)
        {
            return;
        }
        maxBoxNum = boxTypes.Length;
        // Loads the saved slots, or creates boxColumnNum empty ones when nothing is stored.
        boxColumnDatas = Get_BoxDataInfos();
        isInitBoxed = true;

    }
    public bool IsUnlockingBox(int columnIndex)
    {
        if (boxColumnDatas[columnIndex].isExist && boxColumnDatas[columnIndex].unlockState == BoxDataInfo.BoxStateType.Unlocking)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Index of the first slot whose box is being unlocked, or -1 when there is none.
    /// </summary>
    public int GetUnlockingBoxColumnIndex()
    {
        for (int i = 0; i < boxColumnDatas.Length; i++)
        {
            if (boxColumnDatas[i].isExist && boxColumnDatas[i].unlockState == BoxDataInfo.BoxStateType.Unlocking)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Returns the slot object itself, so a caller that changes it must call SaveBoxColumnData to
    /// keep the change.
    /// </summary>
    public BoxDataInfo GetUnlockingBoxDataInfo()
    {
        for (int i = 0; i < boxColumnDatas.Length; i++)
        {
            if (boxColumnDatas[i].isExist && boxColumnDatas[i].unlockState == BoxDataInfo.BoxStateType.Unlocking)
            {
                return boxColumnDatas[i];
            }
        }
        return null;
    }
    /// <summary>
    /// First slot holding a box that has finished unlocking, or null.
    /// </summary>
    public BoxDataInfo GetUnlocedBoxDataInfo()
    {
        for (int i = 0; i < boxColumnDatas.Length; i++)
        {
            if (boxColumnDatas[i].isExist && boxColumnDatas[i].unlockState == BoxDataInfo.BoxStateType.UnLocked)
            {
                return boxColumnDatas[i];
            }
        }
        return null;
    }
    public BoxDataInfo GetBoxDataInfo(int index)
    {
        Debug.Log(index+"====boxindex");
        // Before InitBoxData this returns null; an index outside the array still throws.
        if (boxColumnDatas == null)
        {
            return null;
        }
        return boxColumnDatas[index];
    }
    /// <summary>
    /// First slot with boxID 0, or null when every slot holds a box; GetEmptyBoxColumnIndex returns
    /// that same slot's index, or -1.
    /// </summary>
    public BoxDataInfo GetEmptyBoxColumn()
    {
        for (int i = 0; i < boxColumnDatas.Length; i++)
        {
            if (!boxColumnDatas[i].isExist)
            {
                return boxColumnDatas[i];
            }

        }
        return null;
    }
    public int GetEmptyBoxColumnIndex()
    {
        for (int i = 0; i < boxColumnDatas.Length; i++)
        {
            if (!boxColumnDatas[i].isExist)
            {
                return i;
            }

        }
        return -1;
    }
    public void UnlockedBoxColumn(int index)
    {
        UnlockedBoxColumn(boxColumnDatas[index]);
    }
    public void UnlockedBoxColumn(BoxDataInfo bd)
    {
        // A null slot is ignored without saving; otherwise the box is marked opened, its timer
        // cleared and all slots saved.
        if (bd == null)
        {
            return;
        }
        bd.unlockState = BoxDataInfo.BoxStateType.UnLocked;
        bd.leftTime = 0;
        SaveBoxColumnData();
    }
    public BoxDataInfo[] Get_BoxDataInfos()
    {
        BoxDataInfo[] boxs = null;
        // Saved format is one id|state|leftTime group per slot, with groups joined by ')', e.g.
        // "5|1|30)0|0|0" for box 5 unlocking with 30 left, followed by an empty locked slot.
        string recordString = ModulePrefs.GetString(key_BoxColumn, string.Empty);
        if (string.IsNullOrEmpty(recordString))
        {
            boxs = new BoxDataInfo[boxColumnNum];
            for (int i = 0; i < boxColumnNum; i++)
            {
                boxs[i] = new BoxDataInfo();
            }
        }
        else
        {
            string[] datas = recordString.Split(')');
            // Array length follows the number of saved groups, not boxColumnNum; int.Parse throws
            // on a malformed group.
            boxs = new BoxDataInfo[datas.Length];
            for (int i = 0; i < datas.Length; i++)
            {
                BoxDataInfo data = new BoxDataInfo();
                string[] dataString = datas[i].Split('|');
                data.boxID = int.Parse(dataString[0]);
                data.unlockState = (BoxDataInfo.BoxStateType)int.Parse(dataString[1]);
                data.leftTime = int.Parse(dataString[2]);
                boxs[i] = data;
            }

        }

        return boxs;
    }

    public void SaveBoxColumnData()
    {
        if (boxColumnDatas == null)
        {
            return;
        }
        // Writes the groups in array order with ')' only between them, which matches the split in
        // Get_BoxDataInfos.
        StringBuilder sb=new StringBuilder();
        for (int i = 0; i < boxColumnDatas.Length; i++)
        {
            StringBuilder sb1 = new StringBuilder();
            sb1.Append(boxColumnDatas[i].boxID).Append("|").Append((int)boxColumnDatas[i].unlockState).Append("|").Append(boxColumnDatas[i].leftTime);
            if(i!=boxColumnDatas.Length-1)
            sb1.Append(")");
            sb.Append(sb1.ToString());
        }
        ModulePrefs.SetString(key_BoxColumn, sb.ToString());
    }

    /// <summary>
    /// 获取宝箱id所对应的目标属性
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public Box_Sheet1 GetBoxElementByID(int ID)
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(ID);
    }

    public List<Box_Sheet1> GetBoxsElementByBoxID(int boxID)
    {
        // Collects every Box_Sheet1 row with this ID, in table order.
        List<Box_Sheet1> list = new List<Box_Sheet1>();
        var allList = ZEntity<LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetAllElements();
        for (int i = 0; i < allList.Count; i++)
        {
            if (allList[i].ID == boxID)
            {
                list.Add(allList[i]);
            }
        }
        return list;
    }

    public Box_Sheet1 GetBoxElementByBoxID(int boxID, int roleLvl = 1)
    {
        // First row matching both ID and rolelvl, with rolelvl 1 by default, or null.
        var allList = ZEntity<LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetAllElements();
        for (int i = 0; i < allList.Count; i++)
        {
            if (allList[i].ID == boxID && allList[i].rolelvl == roleLvl)
            {
                return allList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 保存获得的宝箱内容
    /// </summary>
    /// <param name="list"></param>
    public void SaveBoxRewarData(List<BoxReward> list)
    {
       for (int i = 0; i < list.Count;i++ )
        {
            // Each reward is paid through its Item_Award row: the row's type picks the award kind,
            // and its roleID is passed along with the amount.
            Item_Award awardInfo = GetItemByID(list[i].itemID);
            ViewTools.DoAward((AwardType)awardInfo.type,list[i].num,awardInfo.roleID);
        }
    }
    public BoxFixedRewardInfo[] GetBoxFixedRewarInfo(Box_Sheet1 bs)
    {
        // No fixed rewards when fixedRewardType is empty; otherwise the four '|' columns are read
        // in parallel by position, so each needs at least as many entries as the type column.
        if (string.IsNullOrEmpty(bs.fixedRewardType))
        {
            return null;
        }
        string[] types = bs.fixedRewardType.Split('|');
        string[] nums = bs.fixedNum.Split('|');
        string[] ids = bs.fixedRandID.Split('|');
        string[] arrMaxNums = bs.fixedArrLimitUp.Split('|');

        int length = types.Length;
        BoxFixedRewardInfo[] datas = new BoxFixedRewardInfo[length];
        for (int i = 0; i < length; i++)
        {
            datas[i] = new BoxFixedRewardInfo();
            datas[i].type = (AwardType)int.Parse(types[i]);
            datas[i].num = int.Parse(nums[i]);
            datas[i].randID = int.Parse(ids[i]);
            datas[i].arrLimitUp = int.Parse(arrMaxNums[i]);
        }
        return datas;
    }
    public List<BoxReward> GetBoxReward(int boxID)
    {
        List<BoxReward> result = new List<BoxReward>();
        Box_Sheet1 box = GetBoxElementByID(boxID);
        BoxReward starReward = new BoxReward();
        starReward.itemID = 1;
        // The +1 offsets the exclusive upper bound, so the amount runs from starMin to starMax
        // inclusive; this line is not counted in totalNum.
        starReward.num = UnityEngine.Random.Range(box.starMin, box.starMax+1);
        result.Add(starReward);
        int totalNum = 0;
        BoxFixedRewardInfo[] info = GetBoxFixedRewarInfo(box);
        if (info != null && info.Length > 0)
        {
            for (int i = info.Length,j = 0; j < i; j++)
            {
                // Each fixed entry splits its num into at most arrLimitUp parts and gives every
                // part a different item from its pool.
                var fixedNums = GetRandNum(info[j].num, info[j].arrLimitUp);
                var mRandItem = GetRandItemIDsByID(info[j].randID);
              List<string> itemList = mRandItem.itemID.Split('|').ToList();
                List<string> pList = mRandItem.p.Split('|').ToList();
                for (int k = 0; k < fixedNums.Count; k++)
                {
                    if (itemList.Count == 0)
                    {
                        break;
                    }
                    BoxReward fixedReward = new BoxReward();
                    // Draws by weight, then removes the drawn id and its weight at the same index
                    // so later parts cannot repeat it; once the pool is empty, the remaining parts
                    // are dropped.
                    int id = GetRandValue(itemList.ToArray(), pList.ToArray());
                    int itemIndex = itemList.IndexOf(id.ToString());
                    itemList.RemoveAt(itemIndex);
                    pList.RemoveAt(itemIndex);
                    fixedReward.itemID = id;
                    fixedReward.num = fixedNums[k];
                    result.Add(fixedReward);
                    // Only fixed amounts are tallied, so the general pool below shares out what
                    // they leave of box.totalNum, e.g. totalNum 20 with fixed parts 5 and 3 leaves
                    // 12.
                    totalNum += fixedReward.num;
                }
            }

        }
        // When the fixed parts reach or exceed totalNum, GetRandNum returns an empty list and no
        // general rewards are added.
        var numList = GetRandNum(box.totalNum - totalNum, box.arrLimitUp);
        var mRandInfo = GetRandItemIDsByID(box.rewardItemID);
        if (mRandInfo != null)
        {
            List<string> rewardItemList = mRandInfo.itemID.Split('|').ToList();
            List<string> rewardPList = mRandInfo.p.Split('|').ToList();
            for (int i = 0; i < numList.Count; i++)
            {
                if (rewardItemList.Count == 0)
                {
                    break;
                }
                BoxReward reward = new BoxReward();
                int id = GetRandValue(rewardItemList.ToArray(), rewardPList.ToArray());
                int index = rewardItemList.IndexOf(id.ToString());
                rewardItemList.RemoveAt(index);
                rewardPList.RemoveAt(index);
                reward.itemID = id;
                reward.num = numList[i];
                result.Add(reward);
            }
        }
        return result;
    }
    /// <summary>
    /// 获取n个随机数
    /// </summary>
    /// <param name="num">总数</param>
    /// <param name="arrNum">个数</param>
    /// <returns></returns>
    List<int> GetRandNum(int num,int arrNum)
    {
        // Splits num into at most arrNum positive parts that sum to num: the first part is random
        // from 1 to num (all of num when arrNum is 1) and the rest recurse; e.g. 10 in 3 parts may
        // give 4 then 6, or 4, 2 and 4.
        if (num <= 0 || arrNum <= 0)
        {
            return new List<int>();
        }
        List<int> list = new List<int>();
        int randNum = arrNum == 1 ? num : UnityEngine.Random.Range(1, num + 1);
        list.Add(randNum);
        int leftNum = num-randNum;
        int leftArrNum = arrNum-1;
        if (leftNum == 0)
        {//无剩余
        }
        else
        {
            if (leftArrNum == 0)
            {
				list.Add(leftNum);
            }
            else
            {
				list.AddRange(GetRandNum(leftNum, leftArrNum));
            }
        }
        return list;
    }
    int GetRandValue(string[] values, string[] weights)
    {
        // Parses both arrays with int.Parse; weights must have at least as many entries as values.
        int length = values.Length;
        int[] intValues = new int[length];
        int[] intWeights = new int[length];
        for (int i = 0; i < length; i++)
        {
            intValues[i] = int.Parse(values[i]);
            intWeights[i] = int.Parse(weights[i]);
        }
        return GetRandValue(intValues, intWeights);
    }
    int GetRandValue(int[] values, int[] weights)
    {
        // Weighted pick in which the first running sum above the roll decides: weights 1, 3 and 6
        // for values 7, 9 and 12 give 7 on roll 0, 9 on rolls 1 to 3 and 12 on rolls 4 to 9; it
        // returns 0 when every weight is 0.
        int totalWeight = weights.Sum();
        int roll = UnityEngine.Random.Range(0, totalWeight);
        int weightSum = 0;
        for (int i = 0; i < weights.Length;i++ )
        {
            weightSum += weights[i];
            if (roll < weightSum)
            {
                return values[i];
            }
        }
        return 0;
    }
    public RandItemIDs_Sheet1 GetRandItemIDsByID(int ID)
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetRandItemIDs_Sheet1ModelInstance().GetElementById(ID);
    }
    /// <summary>
    /// 获物品名字
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public string GetItemName(int ID)
    {
       // Looks up the Item_Award row and turns its nameIndex into text through LanguageManager.
       int nameIndex = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetItem_AwardModelInstance().GetElementById(ID).nameIndex;
        return LanguageManager.GetInfoByID(nameIndex);
    }
    /// <summary>
    /// 物品icon名
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public string GetItemIconName(int ID)
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetItem_AwardModelInstance().GetElementById(ID).icon;
    }
    /// <summary>
    /// 获取奖励信息
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public Item_Award GetItemByID(int ID)
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetItem_AwardModelInstance().GetElementById(ID);
    }
}
