// Stands in for NGUI's TweenPosition, TweenScale, TweenRotation, TweenAlpha and TweenColor:
// each applies the value between from and to for the tween's factor.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

// Euler angles are interpolated one by one, so a turn of 360 or more is kept.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}

// Fades the UIRect (widget or panel) on the object, else the first one below it.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            UIRect rect = GetRect();
            return rect != null ? rect.alpha : 1f;
        }
        set
        {
            UIRect rect = GetRect();
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    private UIRect GetRect()
    {
        UIRect rect = GetComponent<UIRect>();
        return rect != null ? rect : GetComponentInChildren<UIRect>();
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    // Fades go from its present alpha to alpha over duration (at once when duration is 0).
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

// Colours the UIWidget on the object, else the first one below it.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null)
        {
            widget = GetComponentInChildren<UIWidget>();
        }
        if (widget != null)
        {
            widget.color = Color.LerpUnclamped(from, to, factor);
        }
    }
}
