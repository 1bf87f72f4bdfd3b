/*
 * Shows the result popup for turntable rewards, reading static fields that other code sets before
 * the view opens. _reward must be non-null, or the view closes itself at once. When listReward has
 * more than one entry, ViewOpen spawns a pooled item per reward into Grid_Sp; otherwise item1
 * shows Reward as a part sprite, a matching prop sprite or the generic icon, chosen by
 * Reward.type. Items from the previous open are returned to the pool first, and listReward is
 * cleared at the end of each open that passes the _reward check. Tapping the background closes the
 * view.
 */
using System;
using System.Collections.Generic;
using KEngine;
using UnityEngine;

/// <summary>
/// One reward entry: amount, sprite name, and a type compared against Turntable_Type values.
/// </summary>
public class TurnReward
{
    public int num;
    public string spriteName;
    public int type;
}

public class TurntableTipsViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    UISprite mIcon;
    UILabel mNum;

    UISprite Icon_Parts;//奖励部件

    /// <summary>
    /// The single reward shown when listReward has at most one entry; its num also fills mNum in
    /// every case.
    /// </summary>
    public static TurnReward Reward;

    /// <summary>
    /// The six prop sprites, matched by GameObject name against Reward.spriteName for Ball rewards.
    /// </summary>
    List<UISprite> icon_PropList = new List<UISprite>();

    GameObject background;//背景


    public GameObject item1;//类型1

    public UIGrid Grid_Sp;
    
    /// <summary>
    /// Only checked for null in ViewOpen, where null closes the view.
    /// </summary>
    public static LocalModels.Bean.Turntable_table _reward = null;
    /// <summary>
    /// Filled by other code before opening and cleared at the end of ViewOpen, so each open needs a
    /// fresh list.
    /// </summary>
    public static List<TurnReward> listReward = new List<TurnReward>();//列表
    
    /// <summary>
    /// Pooled transforms spawned by the last open, handed back to the pool by ClearList.
    /// </summary>
    public List<Transform> listItemReward = new List<Transform>();



    public string GetName()
    {
        return ViewNames.TurntableTipsViewModule;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameobject = UnityEngine.Object.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UITurntableTipsView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        mIcon = m_gameobjectDic["Icon"].GetComponent<UISprite>();
        mNum = m_gameobjectDic["Num"].GetComponent<UILabel>();
        background = m_gameobjectDic["background"];
        UIEventListener.Get(background).onClick = OnClickBG;

        Icon_Parts = m_gameobjectDic["Icon_Parts"].GetComponent<UISprite>();

        icon_PropList.Add(m_gameobjectDic["jineng_pao"].GetComponent<UISprite>());
        icon_PropList.Add(m_gameobjectDic["jineng_fuzhuxian"].GetComponent<UISprite>());
        icon_PropList.Add(m_gameobjectDic["jineng_dun"].GetComponent<UISprite>());
        icon_PropList.Add(m_gameobjectDic["jineng_man"].GetComponent<UISprite>());
        icon_PropList.Add(m_gameobjectDic["jineng_congchi"].GetComponent<UISprite>());
        icon_PropList.Add(m_gameobjectDic["jineng_cong"].GetComponent<UISprite>());
        
        item1 = m_gameobjectDic["item1"];
        Grid_Sp = m_gameobjectDic["Grid_Sp"].GetComponent<UIGrid>();

        return m_gameobject;
    }

    public void ViewOpen()
    {
        if (_reward == null)
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
            return;
        }
        for (int i = 0; i < icon_PropList.Count; i++)
        {
            // All prop sprites start hidden so that only a matching one is shown below.
            ViewTools.setGameObjectActive(icon_PropList[i].gameObject, false);
        }

        // Returns the previous open's grid items to the pool before new ones are spawned.
        ClearList();
        
        // Two or more rewards use the grid, while zero or one uses item1 with Reward.
        if (listReward.Count>1)
        {
            for (int i = 0; i < listReward.Count; i++)
            {
                Transform t = PoolManager.instance.poolEffect.DoSpawn(CommonDefine.UIItem_TurntableTips, Grid_Sp.transform);
                t.localPosition = Vector3.zero;
                t.Find("Icon_Parts").GetComponent<UISprite>().spriteName = listReward[i].spriteName;
                t.Find("Num").GetComponent<UILabel>().text = listReward[i].num.ToString();
                listItemReward.Add(t);
            }
            Grid_Sp.repositionNow = true;
            // One frame after the grid is flagged to reposition, its GameObject is deactivated and
            // reactivated.
            KAsync.Start().WaitForFrames(1).Then(() =>
            {
                Grid_Sp.gameObject.SetActive(false);
                Grid_Sp.gameObject.SetActive(true);

            });
            item1.SetActive(false);
        }
        else
        {
            // Part rewards show Icon_Parts, Ball rewards show the prop sprite named like the
            // reward, and any other type shows mIcon.
            if (Reward.type == (int) Turntable_Type.Part)
            {
                item1.SetActive(true);
                Icon_Parts.gameObject.SetActive(true);
                mIcon.gameObject.SetActive(false);

                Icon_Parts.spriteName = Reward.spriteName;
            }
            else if (Reward.type == (int) Turntable_Type.Ball)
            {
                item1.SetActive(true);
                Icon_Parts.gameObject.SetActive(false);
                mIcon.gameObject.SetActive(false);
                for (int i = 0; i < icon_PropList.Count; i++)
                {
                    // There is no break, so every prop whose name equals the sprite name is shown;
                    // the six names are distinct, so at most one matches.
                    if (Reward.spriteName == icon_PropList[i].gameObject.name)
                    {
                        ViewTools.setGameObjectActive(icon_PropList[i].gameObject, true);
                    }
                }
            }
            else
            {
                item1.SetActive(true);
                Icon_Parts.gameObject.SetActive(false);
                mIcon.gameObject.SetActive(true);

                mIcon.spriteName = Reward.spriteName;
            }
        }

        // Example: Reward.num 3 displays "X 3".
        mNum.text = $"X {Reward.num}";
        
        listReward.Clear();
    }
    
    private void ClearList()
    {
        for (int i = 0; i < listItemReward.Count; i++)
        {
            // Entries are nulled after despawning, and the list is then cleared, so no transform
            // is returned to the pool twice.
            if (listItemReward[i]!=null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(listItemReward[i]);
                listItemReward[i] = null;
            }
        }
        listItemReward.Clear();
    }
    
    private void ClearITem()
    {
        
    }

    public void ViewClose()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    void OnClickBG(object obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }

    #region 语言表现层

    public void OnLanguageChange()
    {
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }

    #endregion
}
