using UnityEngine;

/// <summary>
/// A cannon the player turns (CC_Refresh_Rotate_Cannon turns it by m_step degrees). As a guide cannon it has no
/// bomb countdown and the play view shows the rotate guide while the role sits in it.
/// </summary>
public class BoomDriRotation : ZSBoomAbstract
{
    public bool isGuide;
    public float m_step = 45f;

    private float m_currentAngle;

    public override void ResetData()
    {
        SetCurrentAngle(0);
    }

    public override void BoomPerformance()
    {
    }

    public override void StopPlay()
    {
    }

    public void DoRotate()
    {
        SetCurrentAngle(m_currentAngle + m_step);
    }

    public override float GetCurrentAngle()
    {
        return m_currentAngle;
    }

    public override void SetCurrentAngle(float angle)
    {
        m_currentAngle = angle;
        m_barrel.transform.localRotation = AxialEuler(Quaternion.Euler(0, 0, -angle));
    }
}
