using UnityEngine;

/// <summary>
/// A cannon that moves back and forth between the first two points of m_path at m_speed. Placed
/// from map data it is tween-driven instead (OnReset clears m_automatically).
/// </summary>
public class BoomMove : ZSBoomAbstract
{
    public Transform[] m_path;
    public float m_speed = 1f;

    private bool m_isMoving;
    private int m_targetIndex = 1;

    public override void ResetData()
    {
        m_isMoving = false;
        m_targetIndex = 1;
    }

    public override void BoomPerformance()
    {
        m_isMoving = true;
    }

    public override void StopPlay()
    {
        m_isMoving = false;
    }

    void Update()
    {
        if (!m_isMoving || m_isPause)
        {
            return;
        }
        Vector3 target = m_path[m_targetIndex].localPosition;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, m_speed * Time.deltaTime);
        if (transform.localPosition == target)
        {
            m_targetIndex = 1 - m_targetIndex;
        }
    }

    public override float GetCurrentAngle()
    {
        return -m_barrel.transform.localEulerAngles.z;
    }

    public override void SetCurrentAngle(float angle)
    {
        m_barrel.transform.localRotation = AxialEuler(Quaternion.Euler(0, 0, -angle));
    }
}
