/*
 * A view module that builds the ladder instant window from its prefab and wires the close button.
 * That button closes the window through ZViewSystemManager under the module's own name. Each open
 * sends GAEventType.Ladder_Instant through UmengUtils.
 */
using System.Collections.Generic;
using UnityEngine;

// 直接加载一段楼梯界面（天梯功能未开放，只有关闭按钮）
public class LadderInstantViewModule : IZViewInterface, ZEventExecute
{
    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;

    public string GetName()
    {
        return ViewNames.LadderInstantViewModule;
    }

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        // Each ViewInit call instantiates a fresh copy of the prefab.
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UILadderInstantUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);
        // The dictionary from ViewTools.collectAllGameObjects must hold this key, or the indexer
        // throws KeyNotFoundException.
        ViewTools.subscribeButtonEvent(m_gameobjectDic["btn_LadderInstant_Close"], new EventDelegate(OnClick_Close));
        return m_gameObject;
    }

    public void ViewOpen()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Ladder_Instant);
    }

    public void ViewClose()
    {
    }

    void OnClick_Close()
    {
        // Closing by GetName matches the name the manager keeps this module under.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
}
