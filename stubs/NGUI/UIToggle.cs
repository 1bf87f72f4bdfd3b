// Stands in for NGUI's UIToggle: a click switches it; switching one of a group on switches the group's others off;
// every change runs onChange with UIToggle.current set. Before Start a value is only kept (as in a prefab).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    private static List<UIToggle> m_list = new List<UIToggle>();

    public int group = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private bool m_value;
    [System.NonSerialized] private bool m_started = false;

    // A toggle of a group is switched off only by switching another of the group on.
    public bool value
    {
        get { return m_value; }
        set
        {
            if (!m_started)
            {
                m_value = value;
            }
            else if (group == 0 || value)
            {
                Set(value);
            }
        }
    }

    private void Set(bool state)
    {
        if (m_value == state)
        {
            return;
        }
        if (state)
        {
            SetGroupOff();
        }
        m_value = state;
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }

    private void SetGroupOff()
    {
        if (group == 0)
        {
            return;
        }
        foreach (UIToggle other in m_list.ToArray())
        {
            if (other != this && other != null && other.group == group)
            {
                other.Set(false);
            }
        }
    }

    // A toggle that starts on switches the others of its group off.
    protected void Start()
    {
        m_started = true;
        if (m_value)
        {
            SetGroupOff();
        }
    }

    protected void OnEnable()
    {
        m_list.Add(this);
    }

    protected void OnDisable()
    {
        m_list.Remove(this);
    }

    // Sent by UICamera.Tap.
    protected void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}
