// Stands in for NGUI's UIGrid: Reposition lays the active children out in cells from the grid's origin
// (right then down for Horizontal, down then right for Vertical), maxPerLine cells a line (0 = one line).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;

    [System.NonSerialized] private bool m_reposition = false;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                m_reposition = true;
                enabled = true;
            }
        }
    }

    public virtual void Reposition()
    {
        m_reposition = false;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        for (int i = 0; i < children.Count; i++)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            int col = arrangement == Arrangement.Horizontal ? along : across;
            int row = arrangement == Arrangement.Horizontal ? across : along;
            Vector3 pos = children[i].localPosition;
            children[i].localPosition = new Vector3(cellWidth * col, -cellHeight * row, pos.z);
        }
    }

    protected void Start()
    {
        Reposition();
    }

    /// <summary>
    /// NGUI's grid disables itself after repositioning in Start and Update, while this stub stays
    /// enabled and checks the flag every frame.
    /// </summary>
    protected void Update()
    {
        if (m_reposition)
        {
            Reposition();
        }
    }
}
