// Stands in for NGUI's UIPanel: keeps alpha, depth and its clip region (baseClipRegion moved by clipOffset).
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] private float m_alpha = 1f;
    [SerializeField] private int m_depth = 0;
    [SerializeField] private Vector2 m_clipOffset = Vector2.zero;
    [SerializeField] private Vector4 m_clipRegion = new Vector4(0f, 0f, 300f, 200f);

    public override float alpha
    {
        get { return m_alpha; }
        set { m_alpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return m_depth; }
        set { m_depth = value; }
    }

    public Vector2 clipOffset
    {
        get { return m_clipOffset; }
        set { m_clipOffset = value; }
    }

    // Centre (x, y) and size (z, w) of the clip region in the panel's space, before clipOffset.
    public Vector4 baseClipRegion
    {
        get { return m_clipRegion; }
        set { m_clipRegion = value; }
    }

    // Offset that brings the box (min, max), given in the panel's space, within the clip region:
    // a box larger than the region is moved to cover it, a smaller one to lie inside it.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        float cx = m_clipRegion.x + m_clipOffset.x;
        float cy = m_clipRegion.y + m_clipOffset.y;
        float hw = m_clipRegion.z * 0.5f;
        float hh = m_clipRegion.w * 0.5f;
        return new Vector3(GetConstrain(min.x, max.x, cx - hw, cx + hw), GetConstrain(min.y, max.y, cy - hh, cy + hh), 0f);
    }

    private static float GetConstrain(float min, float max, float areaMin, float areaMax)
    {
        if (max - min > areaMax - areaMin)
        {
            if (min > areaMin)
            {
                return areaMin - min;
            }
            if (max < areaMax)
            {
                return areaMax - max;
            }
        }
        else
        {
            if (min < areaMin)
            {
                return areaMin - min;
            }
            if (max > areaMax)
            {
                return areaMax - max;
            }
        }
        return 0f;
    }
}
