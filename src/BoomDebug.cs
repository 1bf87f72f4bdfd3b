using UnityEngine;

/// <summary>
/// Debug helper added to a loaded cannon when GameLauncher.isDebugCannon is on: logs the time the
/// role has sat in the cannon, until the cannon launches (cantUpdate).
/// </summary>
public class BoomDebug : MonoBehaviour
{
    public bool cantUpdate;

    private float m_time;

    void Update()
    {
        if (cantUpdate)
        {
            m_time = 0;
            return;
        }
        m_time += Time.deltaTime;
        Debug.Log(gameObject.name + " loaded " + m_time.ToString("0.00") + " s");
    }
}
