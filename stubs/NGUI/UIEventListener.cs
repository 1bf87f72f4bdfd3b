// Stands in for NGUI's UIEventListener: one listener per GameObject whose onClick runs on a click.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    // Sent by UICamera.Tap.
    protected void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
