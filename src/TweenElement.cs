using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the NGUI tweens under a transform as a set, chosen by trigger type and group. The group is
/// UITweener.triggerGroup. Type NON takes every tween of the group under the transform; another
/// type takes the tweens on the transform itself and, below it, those whose object's name contains
/// the type's name (e.g. "Bg_selected" for TweentriggerType._selected).
/// </summary>
public class TweenElement
{
    private Transform m_main;
    // the tweens last played or stopped
    private List<UITweener> m_tweens = new List<UITweener>();

    // plays the set from its start
    public TweenElement(Transform main, TweentriggerType type, int group)
        : this(main, type, TweenElementInitType.Play, group)
    {
    }

    // with reset, puts the set back to its start, stopped
    public TweenElement(Transform main, TweentriggerType type, bool reset, int group)
    {
        m_main = main;
        m_tweens = Collect(type, group);
        if (reset)
        {
            ResetAll();
        }
    }

    public TweenElement(Transform main, TweentriggerType type, TweenElementInitType initType, int group)
    {
        m_main = main;
        switch (initType)
        {
            case TweenElementInitType.Stop:
                StopTween(type, group);
                break;
            case TweenElementInitType.Play:
                PlayAsType(type, group);
                break;
            case TweenElementInitType.Reset:
                m_tweens = Collect(type, group);
                ResetAll();
                break;
            case TweenElementInitType.PlayForward:
                PlayForwardAsType(type, group);
                break;
        }
    }

    /// <summary>
    /// Puts the tweens back to their start, stopped.
    /// </summary>
    public void DoClear()
    {
        ResetAll();
    }

    /// <summary>
    /// Puts the tweens back to their start and plays the set of the given type and group (e.g.
    /// the _unSelect tweens after _selected ones).
    /// </summary>
    public TweenElement DoClear(TweentriggerType type, int group)
    {
        ResetAll();
        PlayAsType(type, group);
        return this;
    }

    /// <summary>
    /// Plays the set from its start.
    /// </summary>
    public void PlayAsType(TweentriggerType type, int group)
    {
        m_tweens = Collect(type, group);
        for (int i = 0; i < m_tweens.Count; i++)
        {
            m_tweens[i].ResetToBeginning();
            m_tweens[i].PlayForward();
        }
    }

    /// <summary>
    /// Plays the set forward from where it is (resumes a stopped set).
    /// </summary>
    public void PlayForwardAsType(TweentriggerType type, int group)
    {
        m_tweens = Collect(type, group);
        for (int i = 0; i < m_tweens.Count; i++)
        {
            m_tweens[i].PlayForward();
        }
    }

    /// <summary>
    /// Stops the set where it is.
    /// </summary>
    public void StopTween(TweentriggerType type, int group)
    {
        m_tweens = Collect(type, group);
        StopTweenAll();
    }

    /// <summary>
    /// Stops the tweens last played or stopped.
    /// </summary>
    public void StopTweenAll()
    {
        for (int i = 0; i < m_tweens.Count; i++)
        {
            m_tweens[i].enabled = false;
        }
    }

    private void ResetAll()
    {
        for (int i = 0; i < m_tweens.Count; i++)
        {
            m_tweens[i].ResetToBeginning();
            m_tweens[i].enabled = false;
        }
    }

    private List<UITweener> Collect(TweentriggerType type, int group)
    {
        List<UITweener> tweens = new List<UITweener>();
        UITweener[] all = m_main.GetComponentsInChildren<UITweener>();
        string typeName = type.ToString();
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].triggerGroup != group)
            {
                continue;
            }
            if (type != TweentriggerType.NON && all[i].transform != m_main && !all[i].gameObject.name.Contains(typeName))
            {
                continue;
            }
            tweens.Add(all[i]);
        }
        return tweens;
    }
}
