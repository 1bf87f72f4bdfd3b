// Stands in for NGUI's UICenterOnChild and UICenterOnClick: centring moves the scroll view above at once
// (no spring) so that the child sits at the centre of the panel's clip region.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;
    // The game's own addition: while false, Recenter does nothing.
    public bool IsRecenter = true;

    [System.NonSerialized] private GameObject m_centeredObject;
    [System.NonSerialized] private bool m_started;

    // As NGUI: it centres on the nearest child when it starts, and again whenever it is enabled after that.
    void Start()
    {
        m_started = true;
        Recenter();
    }

    void OnEnable()
    {
        if (m_started)
        {
            Recenter();
        }
    }

    // Centres the active child nearest to the centre of the clip region.
    public void Recenter()
    {
        if (!IsRecenter)
        {
            return;
        }
        UIScrollView view = GetComponentInParent<UIScrollView>();
        if (view == null)
        {
            return;
        }
        UIPanel p = view.panel;
        Vector3 center = new Vector3(p.baseClipRegion.x + p.clipOffset.x, p.baseClipRegion.y + p.clipOffset.y, 0f);
        Transform closest = null;
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            float dist = view.GetRestricted(view.transform.InverseTransformPoint(child.position) - center).sqrMagnitude;
            if (dist < best)
            {
                best = dist;
                closest = child;
            }
        }
        if (closest != null)
        {
            CenterOn(closest, true);
        }
    }

    public void CenterOn(Transform target)
    {
        CenterOn(target, true);
    }

    // The game's own overload: with notify false it centres without running onCenter.
    public void CenterOn(Transform target, bool notify)
    {
        UIScrollView view = GetComponentInParent<UIScrollView>();
        if (view != null)
        {
            view.MoveToCenter(target);
        }
        m_centeredObject = target.gameObject;
        if (notify && onCenter != null)
        {
            onCenter(m_centeredObject);
        }
    }
}

public class UICenterOnClick : MonoBehaviour
{
    // The game's own addition: centres this object as a click on it does.
    public void SelectMe()
    {
        UICenterOnChild center = GetComponentInParent<UICenterOnChild>();
        if (center != null)
        {
            if (center.enabled)
            {
                center.CenterOn(transform);
            }
            return;
        }
        UIScrollView view = GetComponentInParent<UIScrollView>();
        if (view != null)
        {
            view.MoveToCenter(transform);
        }
    }

    // Sent by UICamera.Tap.
    protected void OnClick()
    {
        SelectMe();
    }
}
