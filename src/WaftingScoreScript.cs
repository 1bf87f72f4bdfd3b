/*
 * Keeps a UI label over a 3D object for a set time. Builder instantiates the prefab, attaches this
 * script, parents it with unit scale and positions it right away. After that, Update projects the
 * target's world position into UI space each frame. The label is destroyed m_showTime seconds
 * after Start, or at once once the target is gone.
 */
using UnityEngine;

public class WaftingScoreScript : MonoBehaviour
{
    public WaftingScoreData m_data;
    public Transform m_parent;

    public float m_showTime = 3f;

    /// <summary>
    /// Calls RefreshPosition right away so the label does not show at the prefab's position for the
    /// first frame.
    /// </summary>
    public static WaftingScoreScript Builder(Transform parent, WaftingScoreData data)
    {
        var go = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIWaftingScoreLabel"));
        WaftingScoreScript sc = go.AddComponent<WaftingScoreScript>();
        sc.m_parent = parent;
        sc.m_data = data;

        sc.transform.parent = parent;
        sc.transform.localScale = Vector3.one;
        sc.RefreshPosition();
        return sc;
    }

    void Start()
    {
        // Schedules the timed destroy when the component starts.
        DestroyLocal(m_showTime);
    }

    void Update()
    {
        RefreshPosition();
    }

    /// <summary>
    /// Converts a 3D world point to screen space with the game camera, then back to world space
    /// with the UI camera. z is flattened to 0 so the label stays on the UI plane.
    /// </summary>
    public static Vector3 PositionBy3DWorldPosition(Camera mainCamera, Camera camera2D, Vector3 position)
    {
        Vector3 screenPos = mainCamera.WorldToScreenPoint(position);
        Vector3 uiPos = camera2D.ScreenToWorldPoint(screenPos);
        return new Vector3(uiPos.x, uiPos.y, 0);
    }

    void RefreshPosition()
    {
        if (m_data == null) return;

        if (m_data.m_target != null)
            transform.position =
                PositionBy3DWorldPosition(ModuleManager.GetGameController.GetCameraController.m_camera, UICamera.mainCamera, m_data.m_target.transform.position);
        else
            DestroyLocal();
    }

    /// <summary>
    /// With the default of 0 the object is destroyed at the end of the current frame.
    /// </summary>
    public void DestroyLocal(float time = 0)
    {
        GameObject.Destroy(gameObject, time);
    }
}

public class WaftingScoreData
{
    public GameObject m_target;
    public string m_text;

    public WaftingScoreData(GameObject target, string text)
    {
        m_target = target;
        m_text = text;
    }
}
