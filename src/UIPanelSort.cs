using UnityEngine;

/// <summary>
/// Keeps a UI effect drawn just above a panel: its own panels get m_panel's depth + 1.
/// </summary>
public class UIPanelSort : MonoBehaviour
{
    public UIPanel m_panel;

    /// <summary>
    /// Sorts the effect under m_panel; the effect may still be inactive.
    /// </summary>
    public void Delay()
    {
        UIPanel[] panels = GetComponentsInChildren<UIPanel>(true);
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].depth = m_panel.depth + 1;
        }
    }
}
