/*
 * Hands out chests against a score threshold kept in ModulePrefs. The Chest_Chest table is loaded
 * once at construction. CheckScore gives at most one chest per call and moves the threshold past
 * that chest, and RandomReward picks one of a chest's comma-separated reward ids with equal
 * chance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;

/// <summary>
/// 宝箱数据层
/// </summary>
public class ChestDataModule : IZDataInterface, ZEventExecute
{
	List<Chest_Chest> listChest;										/// 宝箱数据
	int chestScore;
	public ChestDataModule()
	{
		listChest = ZEntity<LocalModels.LocalModelManager>.GetEntity()
            .GetChest_ChestModelInstance().GetAllElements().ToList();	/// 初始化宝箱数据
	}

    /// <summary>
    /// 玩家宝箱获取分数
    /// </summary>
    public int ChestScore
    {
        get
        {
			chestScore = ModulePrefs.GetInt(CommonDefine.Prefs_ChestScore, -1);
            return chestScore;
        }
    }

	public void SetChestScore(int mValue)
	{
		ModulePrefs.SetInt(CommonDefine.Prefs_ChestScore, mValue);
	}

	public Chest_Chest CheckScore(int mValue)			/// 检查是否达到宝箱分数
	{
		for(int i=0;i<listChest.Count;i++)
		{
			// ChestScore rereads prefs, with -1 as the default, on each pass; storing NeedScore+1
			// puts this chest below the threshold, so with chests at 100 and 300 and mValue 350
			// the first call gives the 100 chest and the next call gives the 300 chest.
			if(listChest[i].NeedScore >= ChestScore && mValue >= listChest[i].NeedScore)/// 当宝箱到达需求的分数激活宝箱
			{
				SetChestScore(listChest[i].NeedScore + 1);
				return listChest[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 随机宝箱奖励
	/// </summary>
	public Chest_Reward RandomReward(Chest_Chest mChest)
	{
		string[] rewardIds = mChest.Reward.Split(',');	///			宝箱奖励随机数
		int rewardID = int.Parse(rewardIds[Random.Range(0,rewardIds.Length)]);	/// 随机宝箱奖励ID
		return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetChest_RewardModelInstance().GetElementById(rewardID);
	}
	
	public string GetName ()
	{
		return DataNames.Chest;
	}

	public void OperateEvent(ZEventData eventObject)
	{
	}

	public void RegisterEvents (ZEventManager eventSystem)
	{
	}
}
