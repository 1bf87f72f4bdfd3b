using UnityEngine;

/// <summary>
/// Measures the frame rate once: CreateFPS starts a counter that counts frames for a few seconds
/// of real time, logs the average, sets isCompleted and removes itself.
/// </summary>
public class FPS : MonoBehaviour
{
    public static bool isCompleted;

    private static FPS m_instance;

    private const float c_measureSeconds = 5f;
    private float m_time;
    private int m_frames;

    public static void CreateFPS()
    {
        if (m_instance != null)
        {
            return;
        }
        GameObject go = new GameObject("FPS");
        DontDestroyOnLoad(go);
        m_instance = go.AddComponent<FPS>();
    }

    void Update()
    {
        m_time += Time.unscaledDeltaTime;
        m_frames++;
        if (m_time >= c_measureSeconds)
        {
            Debug.Log("FPS: " + (m_frames / m_time).ToString("F1"));
            isCompleted = true;
            Destroy(gameObject);
        }
    }
}
