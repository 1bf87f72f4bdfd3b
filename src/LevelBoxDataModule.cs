/*
 * Serves level-box config rows and the per-level "path lit" and "box opened" flags. Rows come from
 * the LevelBox table through LocalModelManager, loaded on first use and cached. Reward strings are
 * parsed into BoxReward lists. The flags live in PlayerPrefs, one integer key per level.
 */
using UnityEngine;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.NotifySystem;
using LitJson;
using System.Collections.Generic;
using System.Linq;
using LocalModels;
using LocalModels.Bean;


public class LevelBoxDataModule : IZDataInterface, ZEventExecute
{


    public const string KEY_PATHLIGHT = "Key_PathLight";
    public const string KEY_BOXOPENED = "Key_BoxOpened";
    /// <summary>
    /// Null until BoxList is first read, then holds the whole table for the module's lifetime.
    /// </summary>
    private List<LevelBox_LevelBox> _BoxList;


    public LevelBoxDataModule()
    {

    }


    public string GetName()
    {
        return DataNames.LevelBox;
    }


    public void OperateEvent(ZEventData eventObject)
    {
    }


    public void RegisterEvents(ZEventManager eventSystem)
    {
    }


    public static LevelBoxDataModule GetInstance
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LevelBoxDataModule>(DataNames.LevelBox);
        }
    }


    public List<LevelBox_LevelBox> BoxList
    {
        get
        {
            // Loads once; later edits to the table are not seen.
            if (_BoxList == null)
            {
                _BoxList = ZEntity<LocalModelManager>.GetEntity().GetLevelBox_LevelBoxModelInstance().GetAllElements().ToList();
            }

            return _BoxList;
        }
    }


    public LevelBox_LevelBox FindBox(int boxID)
    {
        // Returns null when no row has this BoxID, so callers that read a member from the result
        // throw NullReferenceException.
        return BoxList.Find(c => c.BoxID == boxID);
    }


    public LevelBox_LevelBox FindBoxByLevelID(int levelID)
    {
        return BoxList.Find(c => c.LevelID == levelID);
    }


    public int GetLevelID(int boxID)
    {
        return FindBox(boxID).LevelID;
    }


    public string GetRewards(int boxID)
    {
        return FindBox(boxID).Rewards;
    }


    public List<BoxReward> GetRewardList(int boxID)
    {
        return GetRewardList(GetRewards(boxID));
    }


    public List<BoxReward> GetRewardList(string rewardString)
    {
        List<BoxReward> list = new List<BoxReward>();
        // Expects "itemID|num" pairs joined by ';'; for example "101|5;102|3" gives two rewards,
        // 101 x5 and 102 x3. An empty segment or a pair without '|' makes the parse throw.
        string[] rewards = rewardString.Split(';');

        for (int i = 0; i < rewards.Length; i++)
        {
            string[] reward = rewards[i].Split('|');
            BoxReward boxReward = new BoxReward
            {
                itemID = int.Parse(reward[0]),
                num = int.Parse(reward[1])
            };
            list.Add(boxReward);
        }

        return list;
    }


    public void SetPathLight(int levelID, bool light)
    {
        // The key is the prefix plus the level ID, for example "Key_PathLight12" for level 12.
        PlayerPrefs.SetInt(KEY_PATHLIGHT + levelID.ToString(), light ? 1 : 0);
    }


    public bool IsPathLight(int levelID)
    {
        // Unset keys read as 0, so levels start unlit and, below, with unopened boxes.
        return PlayerPrefs.GetInt(KEY_PATHLIGHT + levelID.ToString(), 0) == 1 ? true : false;
    }


    public void SetBoxOpened(int levelID, bool opened)
    {
        PlayerPrefs.SetInt(KEY_BOXOPENED + levelID.ToString(), opened ? 1 : 0);
    }


    public bool IsBoxOpened(int levelID)
    {
        return PlayerPrefs.GetInt(KEY_BOXOPENED + levelID.ToString(), 0) == 1 ? true : false;
    }


    public void GetBoxReward(int levelID)
    {
    }
}
