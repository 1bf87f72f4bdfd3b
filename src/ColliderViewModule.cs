/*
 * Full-screen view opened by name through static Show and Hide; CustomspassViewModule shows it for
 * 0.25 seconds while its window opens, to take taps during that time. ViewInit only instantiates
 * the prefab, and the other lifecycle hooks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全屏碰撞体拦截点击.
/// </summary>
public class ColliderViewModule : IZViewInterface, ZEventExecute
{
    /// <summary>
    /// Opens the view through the view system by its registered name.
    /// </summary>
    public static void Show()
    {
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.ColliderUI);
    }


    public static void Hide()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.ColliderUI);
    }

    public string GetName()
    {
        return ViewNames.ColliderUI;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {
    }

    private GameObject UIRoot;
    private Dictionary<string, GameObject> UIObjDic;

    public GameObject ViewInit()
    {
        UIRoot = MonoBehaviour.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIColliderUIView"));
        UIObjDic = ViewTools.collectAllGameObjects(UIRoot);

        return UIRoot;
    }

    public void ViewOpen()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
}
