using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LocalModels;
using LocalModels.Bean;
using System.Linq;

public class BoxDataInfo
{
    public int boxID = 0;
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
public class BoxReward
{
    /// <summary>
    /// 物品id
    /// </summary>
    public int itemID;
    public int num;
}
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
    public bool IsCanGetBox = false;
    public bool IsOpenedBoxDetial = false;

    public int getBoxP = 0;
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
    int maxBoxNum = 3;

    /// <summary>
    /// 存储的四组宝箱
    /// </summary>
    public const int boxColumnNum = 4;
    public BoxDataInfo[] boxColumnDatas;
    const string key_BoxColumn = "BoxColumnInfo";

    bool isInitBoxed = false;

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
        int getType = 0;

        getBoxP += addGetBoxP;
        if (getBoxP <= leastP)
        {
            return getType;
        }
        int p = UnityEngine.Random.Range(0, 100);

        if (p < getBoxP)
        {
            getType = boxTypes[lastBoxIndex];
            getBoxP -= 100;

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

        return getType;
    }

    public void InitBoxData()
    {
        if (isInitBoxed)
        {
            return;
        }
        maxBoxNum = boxTypes.Length;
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
        if (boxColumnDatas == null)
        {
            return null;
        }
        return boxColumnDatas[index];
    }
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
            int boxnum = datas.Length;
            boxs = new BoxDataInfo[boxnum];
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
            Item_Award awardInfo = GetItemByID(list[i].itemID);
            ViewTools.DoAward((AwardType)awardInfo.type,list[i].num,awardInfo.roleID);
        }
    }
    public BoxFixedRewardInfo[] GetBoxFixedRewarInfo(Box_Sheet1 bs)
    {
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
        BoxReward rv = new BoxReward();
        rv.itemID = 1;
        rv.num = UnityEngine.Random.Range(box.starMin, box.starMax+1);
        result.Add(rv);
        int totalNum = 0;
        BoxFixedRewardInfo[] info = GetBoxFixedRewarInfo(box);
        if (info != null && info.Length > 0)
        {
            for (int i = info.Length,j = 0; j < i; j++)
            {
                var numL = GetRandNum(info[j].num, info[j].arrLimitUp);
                var mRandItem = GetRandItemIDsByID(info[j].randID);
              List<string> itemList = mRandItem.itemID.Split('|').ToList();
                List<string> pList = mRandItem.p.Split('|').ToList();
                for (int k = 0; k < numL.Count; k++)
                {
                    if (itemList.Count == 0)
                    {
                        break;
                    }
                    BoxReward rvv = new BoxReward();
                    int id = GetRandValue(itemList.ToArray(), pList.ToArray());
                    int indexx = itemList.IndexOf(id.ToString());
                    itemList.RemoveAt(indexx);
                    pList.RemoveAt(indexx);
                    rvv.itemID = id;
                    rvv.num = numL[k];
                    result.Add(rvv);
                    totalNum += rvv.num;
                }
            }

        }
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
                BoxReward r = new BoxReward();
                int id = GetRandValue(rewardItemList.ToArray(), rewardPList.ToArray());
                int index = rewardItemList.IndexOf(id.ToString());
                rewardItemList.RemoveAt(index);
                rewardPList.RemoveAt(index);
                r.itemID = id;
                r.num = numList[i];
                result.Add(r);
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
                var l = GetRandNum(leftNum, leftArrNum);
				list.AddRange(l);
            }
        }
        return list;
    }
    int GetRandValue(string[] v, string[] p)
    {
        int length = v.Length;
        int[] v_int = new int[length];
        int[] p_int = new int[length];
        for (int i = 0; i < length; i++)
        {
            v_int[i] = int.Parse(v[i]);
            p_int[i] = int.Parse(p[i]);
        }
        return GetRandValue(v_int, p_int);
    }
    int GetRandValue(int[] v, int[] p)
    {
        int totalpt = p.Sum();
        int randP = UnityEngine.Random.Range(0, totalpt);
        int stP = 0;
        for (int i = 0; i < p.Length;i++ )
        {
            stP += p[i];
            if (randP < stP)
            {
                return v[i];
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
