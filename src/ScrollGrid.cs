using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A recycling grid for a long vertical list in a scroll view. It keeps m_showCount copies of
/// m_item as its children; data index i sits at local y = i * m_itemSize. Each time the range of
/// indexes around the view's centre changes, the copies are placed on that range and handed,
/// ordered by index, to the callback with the first and last index. A copy that still shows an
/// index of the new range stays on it. The view's centre is the origin of the scroll view's parent,
/// where the scroll view starts.
/// </summary>
public class ScrollGrid : MonoBehaviour
{
    public GameObject m_item;          // item template (may be an inactive child)
    public UIScrollView m_scrollView;  // the scroll view this grid sits in
    public float m_itemSize = 1453f;   // distance between two items
    public int m_showCount = 3;        // copies kept

    private List<Transform> m_items = new List<Transform>();
    // data index shown by each copy of m_items, -1 for none
    private List<int> m_itemIndexes = new List<int>();
    private int m_count;
    private int m_start = -1;
    private Action<Transform[], int, int> m_setItem;

    /// <summary>
    /// Shows count items, calling setItem for the copies whenever their range changes.
    /// </summary>
    public void SetGrid(int count, Action<Transform[], int, int> setItem)
    {
        m_count = count;
        m_setItem = setItem;
        while (m_items.Count < Mathf.Min(m_showCount, m_count))
        {
            GameObject go = Instantiate(m_item);
            go.SetActive(true);
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            m_items.Add(go.transform);
            m_itemIndexes.Add(-1);
        }
        m_start = -1;
        Refresh(GetCenterStart());
    }

    /// <summary>
    /// Moves the scroll view so that item index is at the view's centre.
    /// </summary>
    public void GoToIndexNew(int index)
    {
        Vector3 position = m_scrollView.transform.localPosition;
        Vector3 target = new Vector3(position.x, -(transform.localPosition.y + index * m_itemSize), position.z);
        Vector3 move = target - position;
        m_scrollView.transform.localPosition = target;
        // the panel's clip moves back by as much, so the visible area stays where it is
        UIPanel panel = m_scrollView.GetComponent<UIPanel>();
        panel.clipOffset = panel.clipOffset - new Vector2(move.x, move.y);
        Refresh(GetCenterStart());
    }

    public void GotoIndex(int index)
    {
        GoToIndexNew(index);
    }

    /// <summary>
    /// Destroys the copies; SetGrid makes new ones.
    /// </summary>
    public void ClearChild()
    {
        for (int i = 0; i < m_items.Count; i++)
        {
            Destroy(m_items[i].gameObject);
        }
        m_items.Clear();
        m_itemIndexes.Clear();
        m_count = 0;
        m_start = -1;
    }

    void Update()
    {
        if (m_count > 0)
        {
            Refresh(GetCenterStart());
        }
    }

    // first index of the range around the index at the view's centre
    private int GetCenterStart()
    {
        Vector3 center = transform.InverseTransformPoint(m_scrollView.transform.parent.position);
        int centerIndex = Mathf.RoundToInt(center.y / m_itemSize);
        return Mathf.Clamp(centerIndex - m_items.Count / 2, 0, Mathf.Max(0, m_count - m_items.Count));
    }

    private void Refresh(int start)
    {
        if (start == m_start || m_items.Count == 0)
        {
            return;
        }
        m_start = start;
        int end = start + m_items.Count - 1;

        // copies already on an index of the new range keep it; the others take the free indexes
        Transform[] ordered = new Transform[m_items.Count];
        List<int> free = new List<int>();
        for (int i = 0; i < m_items.Count; i++)
        {
            int index = m_itemIndexes[i];
            if (index >= start && index <= end)
            {
                ordered[index - start] = m_items[i];
            }
            else
            {
                free.Add(i);
            }
        }
        for (int slot = 0; slot < ordered.Length; slot++)
        {
            if (ordered[slot] == null)
            {
                int i = free[0];
                free.RemoveAt(0);
                ordered[slot] = m_items[i];
                m_itemIndexes[i] = start + slot;
            }
            ordered[slot].localPosition = new Vector3(0f, (start + slot) * m_itemSize, 0f);
        }

        m_setItem(ordered, start, end);
    }
}
