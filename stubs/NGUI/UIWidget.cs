// Stands in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel) and its atlas:
// they keep what the code sets and reads back; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        Center,
        Right,
    }

    [SerializeField] private Color m_color = Color.white;
    [SerializeField] private Pivot m_pivot = Pivot.Center;
    [SerializeField] private int m_width = 100;
    [SerializeField] private int m_height = 100;

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }

    public override float alpha
    {
        get { return m_color.a; }
        set { m_color.a = value; }
    }

    public Pivot pivot
    {
        get { return m_pivot; }
        set { m_pivot = value; }
    }

    public int width
    {
        get { return m_width; }
        set { m_width = value; }
    }

    public int height
    {
        get { return m_height; }
        set { m_height = value; }
    }

    // The widget's four corners in its own space (bottom-left, top-left, top-right, bottom-right), placed by the pivot.
    public Vector3[] localCorners
    {
        get
        {
            float x0 = m_pivot == Pivot.Right ? -m_width : -0.5f * m_width;
            float y0 = -0.5f * m_height;
            float x1 = x0 + m_width;
            float y1 = y0 + m_height;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }
}

public class UIBasicSprite : UIWidget
{
    [SerializeField] private float m_fillAmount = 1f;

    public float fillAmount
    {
        get { return m_fillAmount; }
        set { m_fillAmount = Mathf.Clamp01(value); }
    }
}

public class UISpriteData
{
    public int width;
    public int height;
}

// Atlases are art: Resources.Load<UIAtlas> gives a blank one.
public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIBasicSprite
{
    [SerializeField] private string m_spriteName;

    public UIAtlas atlas
    {
        set { }
    }

    public string spriteName
    {
        get { return m_spriteName; }
        set { m_spriteName = value; }
    }

    // No atlas art is shipped: the sprite's data is the widget's present size.
    public UISpriteData GetAtlasSprite()
    {
        UISpriteData data = new UISpriteData();
        data.width = width;
        data.height = height;
        return data;
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture
    {
        set { }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] private string m_text = "";

    public string text
    {
        get { return m_text; }
        set { m_text = value; }
    }
}
