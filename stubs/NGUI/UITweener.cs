// Stands in for NGUI's UITweener: each frame (scaled or unscaled time) the tween moves its factor over duration
// after delay and applies the value; a Once tween that reaches its end disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public static UITweener current;

    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    // The game's own addition: a group number its screens use to pick tweens.
    public int triggerGroup = 0;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [System.NonSerialized] private float m_factor = 0f;
    [System.NonSerialized] private float m_direction = 1f;
    [System.NonSerialized] private bool m_started = false;
    [System.NonSerialized] private float m_delayLeft = 0f;

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!m_started)
        {
            m_started = true;
            m_delayLeft = delay;
        }
        if (m_delayLeft > 0f)
        {
            m_delayLeft -= delta;
            if (m_delayLeft > 0f)
            {
                return;
            }
            delta = -m_delayLeft;
        }
        m_factor += duration > 0f ? m_direction * delta / duration : m_direction;
        if (style == Style.Loop)
        {
            m_factor -= Mathf.Floor(m_factor);
        }
        else if (style == Style.PingPong && (m_factor > 1f || m_factor < 0f))
        {
            m_factor = m_factor > 1f ? 2f - m_factor : -m_factor;
            m_factor = Mathf.Clamp01(m_factor);
            m_direction = -m_direction;
        }
        if (style == Style.Once && (m_direction > 0f ? m_factor >= 1f : m_factor <= 0f))
        {
            m_factor = Mathf.Clamp01(m_factor);
            Sample(m_factor, true);
            enabled = false;
            UITweener previous = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = previous;
            return;
        }
        Sample(m_factor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (animationCurve != null && animationCurve.length > 0)
        {
            val = animationCurve.Evaluate(val);
        }
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Plays from where the tween is, forward (towards to) or in reverse; the delay counts again if it was stopped.
    public virtual void Play(bool forward)
    {
        m_direction = forward ? 1f : -1f;
        if (!enabled)
        {
            enabled = true;
            m_started = false;
        }
    }

    public void Play()
    {
        Play(true);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void ResetToBeginning()
    {
        ResetToBeginning(true);
    }

    // The game's own overload: rewinds to the start of the present direction; with sample false the
    // start value is not applied until the tween runs again.
    public void ResetToBeginning(bool sample)
    {
        m_started = false;
        m_factor = m_direction < 0f ? 1f : 0f;
        if (sample)
        {
            Sample(m_factor, false);
        }
    }

    public void SetOnFinished(EventDelegate del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    // Gets or adds the tween on go and starts it afresh, forward, once over duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.m_started = false;
        comp.m_factor = 0f;
        comp.m_direction = 1f;
        comp.style = Style.Once;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }
}
