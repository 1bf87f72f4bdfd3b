/*
 * Builds the ranking page inside the main screen's ranking tab, showing the player's history score
 * and one row per ranked player. ViewInit loads the prefab once and caches the title and score
 * labels, the grid and a hidden row template. ViewOpen moves the page under the start view's
 * ranking container, applies the current language and rebuilds the rows. Rows are cloned from the
 * template into the grid and kept in items, so the next rebuild can destroy them first. SmoothGrid
 * opens the view through the view manager and repositions the grid, and language refresh events
 * only touch the title label.
 */
using System.Collections.Generic;
using UnityEngine;

// 排行榜页（主界面 OptionsView 页）：排行，我的最高分
public class RankingViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameObject;
    /// <summary>
    /// Maps child names of the instantiated prefab to their objects; each lookup in ViewInit throws
    /// KeyNotFoundException if the prefab has no object by that name.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;

    private UIGrid Ranking_Grid;
    private GameObject Ranking_Item;
    private UILabel lbl_MyScore;
    private UILabel lbl_Title;

    /// <summary>
    /// Rows made by the last DeployList call, tracked so they can be destroyed before the list is
    /// rebuilt.
    /// </summary>
    private List<GameObject> items = new List<GameObject>();

    public string GetName()
    {
        return ViewNames.m_RankingViewModule;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIGradeUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);

        Ranking_Grid = m_gameobjectDic["Ranking_Grid"].GetComponent<UIGrid>();
        Ranking_Item = m_gameobjectDic["Ranking_Item"];
        // The template stays hidden and only its clones are shown, so it never appears as an extra
        // row.
        Ranking_Item.SetActive(false);
        lbl_MyScore = m_gameobjectDic["lbl_MyScore"].GetComponent<UILabel>();
        lbl_Title = m_gameobjectDic["lbl_Ranking_Title"].GetComponent<UILabel>();

        return m_gameObject;
    }

    public void ViewOpen()
    {
        // 放进主界面的排行榜页
        Transform rankingView = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetRankingView().transform;
        // Setting parent keeps the world transform, so local position and scale are reset right
        // after to fit the page.
        m_gameObject.transform.parent = rankingView;
        m_gameObject.transform.localPosition = Vector3.zero;
        m_gameObject.transform.localScale = Vector3.one;

        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
        DeployList();
    }

    public void ViewClose()
    {
    }

    /// <summary>
    /// 排行榜页显示时调用：打开界面并重新排列列表
    /// </summary>
    public void SmoothGrid()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Ranking);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(GetName());
        Ranking_Grid.Reposition();
    }

    /// <summary>
    /// 生成排行列表
    /// </summary>
    void DeployList()
    {
        lbl_MyScore.text = ModuleManager.GetGameDataModule().HistoryScore().ToString();

        // Old rows are destroyed first; without this, each opening would add a second copy of the
        // list.
        for (int i = 0; i < items.Count; i++)
        {
            GameObject.Destroy(items[i]);
        }
        items.Clear();

        List<RankingPlayer> players = ModuleManager.GetRankingDataModule().GetRankingInfo();
        for (int i = 0; i < players.Count; i++)
        {
            GameObject item = GameObject.Instantiate(Ranking_Item, Ranking_Grid.transform);
            item.name = "Ranking_Item_" + (i + 1);
            item.SetActive(true);
            // Backgrounds alternate by index: even i (ranks 1, 3, 5) uses field_RankingGround_Dan
            // and odd i uses field_RankingGround_Shuang.
            item.GetComponent<UISprite>().spriteName = i % 2 == 0 ? CommonDefine.field_RankingGround_Dan : CommonDefine.field_RankingGround_Shuang;
            // The shown rank is the index plus one, so the first player in the returned list is
            // rank 1.
            item.transform.Find("lbl_Rank").GetComponent<UILabel>().text = (i + 1).ToString();
            item.transform.Find("lbl_Name").GetComponent<UILabel>().text = players[i].m_Name;
            item.transform.Find("lbl_Score").GetComponent<UILabel>().text = players[i].m_Score.ToString();
            items.Add(item);
        }
        // Reposition runs after all clones are added, so the grid lays out the complete list.
        Ranking_Grid.Reposition();
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        // Events can arrive before ViewInit has built the page, and they are ignored until then.
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                OnLanguageChange((LanguageType)eventObject.m_eventObject);
                break;
        }
    }

    public void OnLanguageChange(LanguageType languageType)
    {
        lbl_Title.text = LanguageManager.GetInfoByID(24);
    }
}
