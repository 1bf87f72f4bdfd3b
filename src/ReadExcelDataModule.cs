/*
 * Combines lookups into the LocalModelManager tables with several PlayerPrefs-backed settings. The
 * audio flag is written when CC_REFRESH_AUDIO arrives, which RegisterEvents subscribes and
 * OperateEvent handles. Role unlocks are appended to one underscore-separated PlayerPrefs string,
 * and ResolveRole first checks the star cost against GameDataModule and reports the remaining
 * stars through an event. Wave lookups return table rows, and each obstacle group list is picked
 * at random from four columns.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using LocalModels.Model;

public class ReadExcelDataModule : IZDataInterface, ZEventExecute
{
    public ReadExcelDataModule()
    {

    }
    public string GetName()
    {
        return DataNames.ExcelDataModule;
    }
    public void OperateEvent(ZEventData eventObject)
    {
        // Only CC_REFRESH_AUDIO is handled and other ids are ignored. Its m_eventObject must be a
        // boxed bool.
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_AUDIO:
                {
                    bool isAudioOpen = (bool)eventObject.m_eventObject;
                    SetIsAudioOpen(isAudioOpen);
                }
                break;
        }
    }

    /// <summary>
    /// 获取声音被开启的信息
    /// </summary>
    public bool IsAudioOpen
    {
        get
        {
            // Defaults to 1, so audio counts as on until a value has been saved.
            return PlayerPrefs.GetInt("IsAudioOpen", 1) == 1 ? true : false;
        }
    }

    private void SetIsAudioOpen(bool isAudioOpen)
    {
        PlayerPrefs.SetInt("IsAudioOpen", (isAudioOpen == true ? 1 : 0));
    }


    public void RegisterEvents(ZEventManager eventSystem)
    {
        // Without this registration, OperateEvent never receives audio changes.
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_AUDIO, this);
    }

    /// <summary>
    /// Unlocks the role without checking stars. The only guard is that roleId does not exceed the
    /// number of Gift_Sheet1 rows.
    /// </summary>
    public void ResolveRoleAnyway(int roleId)
    {
        Gift_Sheet1Model gift_Roll_Model = ZEntity<LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance();
        if (roleId <= gift_Roll_Model.GetAllElements().Count)
        {
            SaveUnlockId(roleId);
        }
    }

    /// <summary>
    /// 获取游戏数据模块
    /// </summary>
    public GameDataModule GetGameDataModule
    {
        get
        {
            return (ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME));
        }
    }

    public void ResolveRole(int roleId)
    {

        Gift_Sheet1Model gift_Roll_Model = ZEntity<LocalModelManager>.GetEntity().GetGift_Sheet1ModelInstance();
        if (roleId <= gift_Roll_Model.GetAllElements().Count)
        {
            //如果当前角色满足解锁条件，则解锁之
            Gift_Sheet1 role = gift_Roll_Model.GetElementById(roleId);

            // On success, the event carries the star count left after paying: with 10 stars and
            // NeedStar 7 it sends 3. This module does not store that value itself.
            if (role.NeedStar <= GetGameDataModule.StarCount)
            {
                SaveUnlockId(roleId);
                int currentPalyerStar = GetGameDataModule.StarCount - role.NeedStar;
                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_STARCOUNT, currentPalyerStar));

                // Reports the successful unlock to analytics with the role id as text.
                UmengUtils.m_builder.SendMessageByID(GAEventType.RESOLVE_ROLE_SUCCESS, roleId.ToString());
            }
        }
    }

    public void SaveUnlockId(int id)
    {
        // The stored string starts as "2" when nothing has been saved, so saving 3 and then 5
        // gives "2_3_5". Repeated ids are appended again.
        string unlockIds = PlayerPrefs.GetString("RoleUnlockIds", "2") + "_" + id;
        PlayerPrefs.SetString("RoleUnlockIds", unlockIds);
    }


    //统计游戏的次数
    public void UpdateGameOverTimes()
    {
        // Counts game-over events; it starts at 0 when nothing has been saved.
        int times = PlayerPrefs.GetInt("GameOverTimes", 0) + 1;
        PlayerPrefs.SetInt("GameOverTimes", times);
    }
    public Cannon_wave getWaveById(int id)
    {
        int count = ZEntity<LocalModelManager>.GetEntity().GetCannon_waveModelInstance().GetAllElements().Count;
        Cannon_wave wave;

        // Ids past the last row fall back to the last row: with 20 rows, id 25 returns row 20.
        if (id <= count)
        {
            wave = ZEntity<LocalModelManager>.GetEntity().GetCannon_waveModelInstance().GetElementById(id);
        }
        else
        {
            wave = ZEntity<LocalModelManager>.GetEntity().GetCannon_waveModelInstance().GetElementById(count);
        }
        return wave;
    }

    public Cannon_wave2 getWave2ById(int id)
    {
        // Unlike getWaveById, this passes the id straight through with no upper bound.
        return ZEntity<LocalModelManager>.GetEntity().GetCannon_wave2ModelInstance().GetElementById(id);
    }

    public List<string> getGroupIdList(Cannon_wave wave)
    {

        List<string> groupIds = null;
        // The int overload of Random.Range excludes its maximum, so the index is 1 to 4 and
        // exactly one column is chosen. Splitting an empty column gives a list with one empty
        // string.
        int randomIndex = UnityEngine.Random.Range(1, 5);

        if (randomIndex == 1)
        {
            groupIds = wave.obstacleRandomGroup1.Split(';').ToList();
        }

        if (randomIndex == 2)
        {
            groupIds = wave.obstacleRandomGroup2.Split(';').ToList();
        }

        if (randomIndex == 3)
        {
            groupIds = wave.obstacleRandomGroup3.Split(';').ToList();
        }

        if (randomIndex == 4)
        {
            groupIds = wave.obstacleRandomGroup4.Split(';').ToList();
        }
        return groupIds;
    }


    public List<string> getGroupIdList(Cannon_wave2 wave)
    {

        List<string> groupIds = null;
        // Same four-way random pick as the Cannon_wave overload, applied to Cannon_wave2 columns.
        int randomIndex = UnityEngine.Random.Range(1, 5);

        if (randomIndex == 1)
        {
            groupIds = wave.obstacleRandomGroup1.Split(';').ToList();
        }

        if (randomIndex == 2)
        {
            groupIds = wave.obstacleRandomGroup2.Split(';').ToList();
        }

        if (randomIndex == 3)
        {
            groupIds = wave.obstacleRandomGroup3.Split(';').ToList();
        }

        if (randomIndex == 4)
        {
            groupIds = wave.obstacleRandomGroup4.Split(';').ToList();
        }
        return groupIds;
    }

    /// <summary>
    /// 获取最后登录时间
    /// </summary>
    public DateTime GetLastLoginTime()
    {
        string timeStr = PlayerPrefs.GetString("LastLoginTime");
        // On the first call nothing is saved, so the current time is stored and returned.
        if (timeStr == string.Empty)
        {
            SetLastLoginTime();
        }

        timeStr = PlayerPrefs.GetString("LastLoginTime");
        return DateTimeTool.StringToDateTime(timeStr);
    }

    /// <summary>
    /// 设置最后登录时间
    /// </summary>
    public void SetLastLoginTime()
    {
        PlayerPrefs.SetString("LastLoginTime", DateTimeTool.DateTimeToString(DateTimeTool.NowTime));
    }


    public bool IsOpenTimePackage
    {
        get
        {
            // Defaults to false until the setter has stored 1.
            return PlayerPrefs.GetInt("IsOpenTimePackage", 0) == 0 ? false : true;
        }
        set
        {
            int param = 0;
            if (value == true)
            {
                param = 1;
            }
            PlayerPrefs.SetInt("IsOpenTimePackage", param);
        }
    }
}
