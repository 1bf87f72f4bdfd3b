// Stands in for NGUI's UIButtonColor and UIButton: a click runs onClick while the button is enabled;
// the state swaps the sprite of the button's own UISprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled,
    }

    [System.NonSerialized] protected State m_state = State.Normal;

    /// <summary>
    /// This stub only stores the state, while NGUI's UIButtonColor also tweens the target's colour
    /// toward the colour of that state.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        m_state = state;
    }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>
    /// This stub never shows hoverSprite or pressedSprite, while NGUI's UIButton swaps to them on
    /// hover and press.
    /// </summary>
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [SerializeField] private string m_normalSprite;

    public string normalSprite
    {
        get { return m_normalSprite; }
        set
        {
            m_normalSprite = value;
            if (m_state == State.Normal)
            {
                SetSprite(value);
            }
        }
    }

    // Enabled means the component is enabled and its collider (if any) too; switching it sets the collider.
    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            Collider c = GetComponent<Collider>();
            if (c != null)
            {
                c.enabled = value;
            }
            else
            {
                enabled = value;
            }
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public override void SetState(State state, bool instant)
    {
        if (m_state == State.Normal && string.IsNullOrEmpty(m_normalSprite))
        {
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                m_normalSprite = sprite.spriteName;
            }
        }
        base.SetState(state, instant);
        if (state == State.Normal)
        {
            SetSprite(m_normalSprite);
        }
        else
        {
            SetSprite(disabledSprite);
        }
    }

    private void SetSprite(string name)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(name))
        {
            sprite.spriteName = name;
        }
    }

    // Sent by UICamera.Tap.
    protected void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        UIButton previous = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = previous;
    }
}
