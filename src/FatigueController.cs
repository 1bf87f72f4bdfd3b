using UnityEngine;

/// <summary>
/// Publishes the fatigue points and their cool-down to the views. Fatigue doesn't run down in
/// this version (GameDataModule.FatiguePoint is fixed), so the cool-down is always 0.
/// </summary>
public class FatigueController : MonoBehaviour
{
    public void UpdateFatigue()
    {
        int point = ModuleManager.GetGameDataModule().FatiguePoint;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_fatiguePoint, point);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RefreshFatigueCoolDown, 0);
    }
}
