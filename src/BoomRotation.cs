/*
 * Sweeps a cannon back and forth between m_startAngle and m_endAngle. ResetData puts it at the
 * start, facing toward the end angle. BoomPerformance starts the sweep, StopPlay halts it, and
 * Update moves m_currentAngle each frame, turning back at either bound.
 */
using UnityEngine;

/// <summary>
/// A cannon that turns between m_startAngle and m_endAngle at m_speed degrees per second. Placed
/// from map data it is tween-driven instead (OnReset clears m_automatically).
/// </summary>
public class BoomRotation : ZSBoomAbstract
{
    public float m_startAngle;
    public float m_endAngle = 90f;
    public float m_speed = 45f;

    private float m_currentAngle;
    private bool m_positive = true;
    private bool m_isRotating;

    public override void ResetData()
    {
        m_isRotating = false;
        // The cannon heads toward m_endAngle first, so with start 90 and end 0 the first sweep
        // runs downward.
        m_positive = m_endAngle >= m_startAngle;
        SetCurrentAngle(m_startAngle);
    }

    public override void BoomPerformance()
    {
        m_isRotating = true;
    }

    public override void StopPlay()
    {
        m_isRotating = false;
    }

    void Update()
    {
        if (!m_isRotating || m_isPause)
        {
            return;
        }
        // The bounds are sorted, so the two angles may come in either order; equal angles clamp
        // every frame and keep the cannon still.
        float min = Mathf.Min(m_startAngle, m_endAngle);
        float max = Mathf.Max(m_startAngle, m_endAngle);
        // At speed 45 and 60 frames per second, each frame moves 0.75 degrees; a step past a bound
        // is clamped to it and the direction flips.
        float angle = m_currentAngle + (m_positive ? 1 : -1) * m_speed * Time.deltaTime;
        if (angle >= max)
        {
            angle = max;
            m_positive = false;
        }
        else if (angle <= min)
        {
            angle = min;
            m_positive = true;
        }
        SetCurrentAngle(angle);
    }

    public override float GetCurrentAngle()
    {
        return m_currentAngle;
    }

    public override void SetCurrentAngle(float angle)
    {
        m_currentAngle = angle;
        // The angle is negated before it goes through AxialEuler, so positive angles turn
        // clockwise about z.
        transform.localRotation = AxialEuler(Quaternion.Euler(0, 0, -angle));
    }
}
