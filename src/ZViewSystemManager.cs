using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the view modules by name and opens and closes them. A view is initialised on its first
/// open; a root without a parent is put under the UI root's container for its layer. Closing a
/// view only deactivates its root. VL_FORWARD views are opened at registration, so that their
/// tips work without anybody opening them.
/// </summary>
public class ZViewSystemManager
{
    // a registered view and its state
    private class ViewItem
    {
        public IZViewInterface m_view;
        public ZViewSystemLayout m_layout;
        public GameObject m_root;
        public bool m_isOpened;
    }

    private Dictionary<ZViewSystemLayout, Transform> m_layers = new Dictionary<ZViewSystemLayout, Transform>();
    private Dictionary<string, ViewItem> m_views = new Dictionary<string, ViewItem>();
    // names of the open views, in the order they were opened
    private List<string> m_openedViews = new List<string>();

    /// <summary>
    /// Sets the UI root and makes one container under it per layer, bottom first.
    /// </summary>
    public void SetUIRoot(GameObject uiRoot)
    {
        m_layers.Clear();
        if (uiRoot == null)
        {
            return;
        }
        foreach (ZViewSystemLayout layout in System.Enum.GetValues(typeof(ZViewSystemLayout)))
        {
            GameObject layer = new GameObject(layout.ToString());
            layer.layer = uiRoot.layer;
            layer.transform.parent = uiRoot.transform;
            layer.transform.localPosition = Vector3.zero;
            layer.transform.localScale = Vector3.one;
            m_layers[layout] = layer.transform;
        }
    }

    public void RegisterViewModule(IZViewInterface view, ZViewSystemLayout layout)
    {
        ViewItem item = new ViewItem();
        item.m_view = view;
        item.m_layout = layout;
        m_views[view.GetName()] = item;

        view.RegisterEvents(ZEntity<ZEventManager>.GetEntity());

        if (layout == ZViewSystemLayout.VL_FORWARD)
        {
            OpenView(view.GetName());
        }
    }

    public void OpenView(string name)
    {
        ViewItem item;
        if (!m_views.TryGetValue(name, out item))
        {
            Debug.LogWarning("ZViewSystemManager: no view registered as " + name);
            return;
        }
        if (item.m_isOpened)
        {
            return;
        }
        if (item.m_root == null)
        {
            InitView(item);
        }
        item.m_isOpened = true;
        m_openedViews.Add(name);
        item.m_root.SetActive(true);
        item.m_view.ViewOpen();
    }

    public void CloseView(string name)
    {
        ViewItem item;
        if (!m_views.TryGetValue(name, out item) || !item.m_isOpened)
        {
            return;
        }
        item.m_isOpened = false;
        m_openedViews.Remove(name);
        item.m_view.ViewClose();
        item.m_root.SetActive(false);
    }

    public bool IsOpened(string name)
    {
        ViewItem item;
        return m_views.TryGetValue(name, out item) && item.m_isOpened;
    }

    public T GetViewModule<T>(string name) where T : IZViewInterface
    {
        ViewItem item;
        if (!m_views.TryGetValue(name, out item))
        {
            return default(T);
        }
        return (T)item.m_view;
    }

    /// <summary>
    /// Names of the open views, in the order they were opened.
    /// </summary>
    public List<string> GetOpenedViews()
    {
        return new List<string>(m_openedViews);
    }

    private void InitView(ViewItem item)
    {
        item.m_root = item.m_view.ViewInit();
        Transform layer;
        if (item.m_root.transform.parent == null && m_layers.TryGetValue(item.m_layout, out layer))
        {
            // keep the root's own local placement under the container
            Transform root = item.m_root.transform;
            Vector3 position = root.localPosition;
            Vector3 scale = root.localScale;
            root.parent = layer;
            root.localPosition = position;
            root.localScale = scale;
        }
    }
}
