/*
 * Keeps two ranking lists of RankingPlayer built from JSON: a merged list (listPlayer) and an FB
 * list (listFBPlayer). The constructor subscribes two EventDispatcher handlers.
 * e_HandleFBRankingList parses the FB JSON, rebuilds listPlayer from the cached global JSON plus
 * the FB entries, sorts both lists by descending score and numbers them from 1, then raises
 * e_refreshFBRankingList. e_RefreshHistoryScore updates the entry whose m_ID is "-1" and re-sorts.
 * GetUpper and GetLower depend on listPlayer staying in that descending order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

public class RankingDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// Raw global ranking text cached by TestPlayer. While it is still empty, e_HandleFBRankingList
    /// builds listPlayer from the FB entries alone.
    /// </summary>
    private string fieldGolbleJson = string.Empty;

    /// <summary>
    /// Merged ranking. Every rebuild replaces it with a new list sorted by descending m_Score, so a
    /// reference taken earlier keeps the old contents.
    /// </summary>
    public List<RankingPlayer> listPlayer = new List<RankingPlayer>();
    public List<RankingPlayer> listFBPlayer = new List<RankingPlayer>();
    /// <summary>
    /// 上方玩家
    /// </summary>
    public List<RankingPlayer> aboveList = new List<RankingPlayer>();
    public List<RankingPlayer> aboveFBList = new List<RankingPlayer>();

    public RankingDataModule()
    {
        // Each constructed instance adds its own pair of listeners.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshHistoryScore, e_RefreshHistoryScore);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_HandleFBRankingList, e_HandleFBRankingList);
    }


    /// <summary>
    /// Coroutine that downloads the global ranking, caches the text for later rebuilds, ranks it
    /// and publishes listPlayer.
    /// </summary>
    private IEnumerator TestPlayer()
    {
        WWW www = new WWW("https://ranking.example/FB_Globle");
        yield return www;
        fieldGolbleJson = www.text;
        listPlayer.Clear();
        listPlayer = DeployGolbleRanking(LitJson.JsonMapper.ToObject(fieldGolbleJson));
        AddMy();
        // OrderByDescending is stable, so tied scores keep their previous relative order.
        listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
        for (int i = 0; i < listPlayer.Count; i++)
        {
            // Ranks are 1-based and consecutive even for ties: scores 500, 300, 300 get m_Index 1,
            // 2, 3.
            listPlayer[i].m_Index = i + 1;
        }
        // This path sends listPlayer, while e_HandleFBRankingList sends listFBPlayer on the same
        // event.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_refreshFBRankingList, listPlayer);
    }



    /// <summary>
    /// 刷新主玩家分数
    /// </summary>
    /// <param name="mValue"></param>
    private void e_RefreshHistoryScore(object mValue)
    {
        // mValue must be a boxed int; any other type throws InvalidCastException.
        int score = (int)mValue;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            // "-1" is the ID that marks the local player's entry; RemoveMy uses the same marker.
            if (listPlayer[i].m_ID == "-1")
            {
                listPlayer[i].m_Score = score;
            }
        }

        // Only the order changes here; each m_Index keeps its value from the last numbering.
        listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
    }

    /// <summary>
    /// 处理FB排行榜数据
    /// </summary>
    /// <param name="mValue"></param>
    private void e_HandleFBRankingList(object mValue)
    {
        // mValue must be the FB ranking JSON string.
        string jsonRanking = (string)mValue;
        JsonData jsonData = LitJson.JsonMapper.ToObject(jsonRanking);
        // The old list object is emptied before being replaced, so anyone still holding it sees it
        // empty.
        listFBPlayer.Clear();
        listFBPlayer = DeployRanking(jsonData);
        listFBPlayer = listFBPlayer.OrderByDescending(a => a.m_Score).ToList();

        for (int i = 0; i < listFBPlayer.Count; i++)
        {
            listFBPlayer[i].m_Index = i + 1;
        }

        listPlayer.Clear();
        // Starts from the cached global ranking when one has been downloaded, so FB entries are
        // merged into it rather than shown alone.
        if (fieldGolbleJson != string.Empty)
        {
            listPlayer = DeployGolbleRanking(LitJson.JsonMapper.ToObject(fieldGolbleJson));
        }
        listPlayer.AddRange(listFBPlayer);
        AddMy();
        listPlayer = listPlayer.OrderByDescending(a => a.m_Score).ToList();
        for (int i = 0; i < listPlayer.Count; i++)
        {
            listPlayer[i].m_Index = i + 1;
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_refreshFBRankingList, listFBPlayer);
    }

    /// <summary>
    /// 部署数据
    /// </summary>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    private List<RankingPlayer> DeployRanking(JsonData jsonData)
    {
        // Expects an object with a "data" array whose items have user.id, user.name and score. An
        // empty array gives an empty list, and a score that is not an integer makes int.Parse
        // throw.
        List<RankingPlayer> listRanking = new List<RankingPlayer>();
        if (jsonData["data"].Count > 0)
        {
            for (int i = 0; i < jsonData["data"].Count; i++)
            {
                RankingPlayer player = new RankingPlayer()
                {
                    m_ID = jsonData["data"][i]["user"]["id"].ToString(),
                    m_Name = jsonData["data"][i]["user"]["name"].ToString(),
                    m_Score = int.Parse(jsonData["data"][i]["score"].ToString())
                };
                player.DoRankingPlayer();
                listRanking.Add(player);
            }
        }
        return listRanking;
    }

    private List<RankingPlayer> DeployGolbleRanking(JsonData jsonData)
    {
        // Same parsing as DeployRanking, but also reads user.country for each entry.
        List<RankingPlayer> listRanking = new List<RankingPlayer>();
        if (jsonData["data"].Count > 0)
        {
            for (int i = 0; i < jsonData["data"].Count; i++)
            {
                RankingPlayer player = new RankingPlayer()
                {
                    m_ID = jsonData["data"][i]["user"]["id"].ToString(),
                    m_Name = jsonData["data"][i]["user"]["name"].ToString(),
                    m_Score = int.Parse(jsonData["data"][i]["score"].ToString()),
                    m_Country = jsonData["data"][i]["user"]["country"].ToString()
                };
                player.DoRankingPlayer();
                listRanking.Add(player);
            }
        }
        return listRanking;
    }
    #region 实现接口用方法




    public string GetName()
    {
        return DataNames.RankingDataModule;
    }
    public void OperateEvent(ZEventData eventObject)
    {
    }
    public void RegisterEvents(ZEventManager eventSystem)
    {

    }

    public List<RankingPlayer> GetRankingInfo()
    {
        // Returns the live list reference, which later rebuilds replace.
        return listPlayer;
    }

    private void AddMy()
    {
    }

    private void RemoveMy()
    {
        // Deletes entries carrying the local-player ID "-1".
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].m_ID == "-1")
            {
                listPlayer.Remove(listPlayer[i]);
            }
        }
    }


    public List<RankingPlayer> GetFBRankingInfo()
    {
        return listFBPlayer;
    }

    public void SetAbovePlayers(int mBefore, int mCurr)
    {
        // Keeps players whose score is strictly between the two bounds: with mBefore 100 and mCurr
        // 200, a score of 150 is kept and scores of 100 or 200 are not.
        aboveList.Clear();

        for (int i = 0; i < this.listPlayer.Count; i++)
        {
            if (listPlayer[i].m_Score > mBefore && listPlayer[i].m_Score < mCurr)
            {
                aboveList.Add(listPlayer[i]);
            }
        }

        // Only cleared; this method adds nothing to the FB list.
        this.aboveFBList.Clear();
    }

    /// <summary>
    /// 获取上方排名玩家
    /// </summary>
    /// <returns></returns>
    public RankingPlayer GetUpper()
    {
        // Walks down from the top while scores exceed the history score, so the last match is the
        // closest player above. For scores 500, 300, 200 and a history of 250 the result is 300.
        // It returns null when the top score is not higher.
        int historyScore = ModuleManager.GetGameDataModule().HistoryScore();
        RankingPlayer upper = null;
        if (listPlayer.Count != 0)
        {
            for (int i = 0; i != listPlayer.Count; i++)
            {
                if (listPlayer[i].m_Score > historyScore)
                {
                    upper = listPlayer[i];
                }
                else
                {
                    break;
                }
            }
        }
        return upper;
    }
    /// <summary>
    /// 获取下方排名玩家
    /// </summary>
    /// <returns></returns>
    public RankingPlayer GetLower()
    {
        // Walks up from the bottom while scores are below the history score, so the result is the
        // closest player beneath. For scores 500, 300, 200, 100 and a history of 250 the result is
        // 200.
        int historyScore = ModuleManager.GetGameDataModule().HistoryScore();
        RankingPlayer lower = null;
        if (listPlayer.Count != 0)
        {
            for (int i = listPlayer.Count - 1; i >= 0; i--)
            {
                if (listPlayer[i].m_Score < historyScore)
                {
                    lower = listPlayer[i];
                }
                else
                {
                    break;
                }
            }
        }
        return lower;
    }

    /// <summary>
    /// 获取我的信息
    /// </summary>
    /// <returns></returns>
    public RankingPlayer GetMe()
    {
        return null;
    }

    /// <summary>
    /// 获取我的FB信息
    /// </summary>
    /// <returns></returns>
    public RankingPlayer GetFBMe()
    {
        return null;
    }

    /// <summary>
    /// 检查是否现在玩家比我在排行高一名的玩家
    /// </summary>
    /// <param name="mBefore"></param>
    /// <param name="mCurr"></param>
    /// <returns></returns>
    public RankingPlayer IsAbovePlayer(int mBefore, int mCurr)
    {
        return null;
    }

    #endregion 
}
