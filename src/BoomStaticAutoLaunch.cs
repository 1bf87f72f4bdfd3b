/*
 * A fixed cannon that fires by itself. OnFull schedules AutoLaunch after m_launchTime seconds, and
 * StopPlay cancels the pending call.
 */
using UnityEngine;

/// <summary>
/// A still cannon that charges (xuli) and then launches the role by itself after m_launchTime.
/// </summary>
public class BoomStaticAutoLaunch : ZSBoomAbstract
{
    public float m_launchTime = 1f;

    public override void ResetData()
    {
    }

    public override void BoomPerformance()
    {
    }

    public override void StopPlay()
    {
        CancelInvoke("AutoLaunch");
    }

    protected override void OnFull()
    {
        base.OnFull();
        Invoke("AutoLaunch", m_launchTime);
    }

    void AutoLaunch()
    {
        // The role is launched only if it still sits loaded in this cannon when the timer ends.
        if (PlayerController.instance.CurrentCannonBase == this && PlayerController.instance.m_playerType == PlayerType.LOAD)
        {
            // Launching is requested as an event that switches the player type to EMISSION.
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.EMISSION));
        }
    }

    public override float GetCurrentAngle()
    {
        return 0;
    }

    public override void SetCurrentAngle(float angle)
    {
    }
}
