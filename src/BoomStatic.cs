using UnityEngine;

/// <summary>
/// A cannon that stands still; its barrel keeps the angle m_angle.
/// </summary>
public class BoomStatic : ZSBoomAbstract
{
    public float m_angle;

    public override void ResetData()
    {
        SetCurrentAngle(m_angle);
    }

    public override void BoomPerformance()
    {
    }

    public override void StopPlay()
    {
    }

    public override float GetCurrentAngle()
    {
        return m_angle;
    }

    public override void SetCurrentAngle(float angle)
    {
        m_angle = angle;
        if (m_barrel != null)
        {
            m_barrel.transform.localRotation = AxialEuler(Quaternion.Euler(0, 0, -angle));
        }
    }
}
