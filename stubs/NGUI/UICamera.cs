// Stands in for NGUI's UICamera: the hovered/selected objects and UICamera.Tap, the stand-in's way to touch a UI object.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    private static List<UICamera> m_list = new List<UICamera>();

    public static GameObject hoveredObject { get; set; }

    public static GameObject selectedObject { get; set; }

    // No touch drags through the UI in the stand-in.
    public static int dragCount
    {
        get { return 0; }
    }

    public static Camera mainCamera
    {
        get { return m_list.Count > 0 ? m_list[0].GetComponent<Camera>() : null; }
    }

    // Stand-in entry point: a touch on go, as NGUI delivers one. Only an active object whose collider (if it has one)
    // is enabled takes it; it becomes hovered during the click and stays selected; "OnClick" goes to its behaviours
    // (UIEventListener, UIButton, UIToggle, UICenterOnClick react to it).
    public static void Tap(GameObject go)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        Collider c = go.GetComponent<Collider>();
        if (c != null && !c.enabled)
        {
            return;
        }
        hoveredObject = go;
        selectedObject = go;
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        hoveredObject = null;
    }

    protected void OnEnable()
    {
        m_list.Add(this);
    }

    protected void OnDisable()
    {
        m_list.Remove(this);
    }

    // A screen touch (Input) never lands on the UI in the stand-in: it clears the selection, as a touch on nothing does.
    protected void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                selectedObject = null;
            }
        }
    }
}
