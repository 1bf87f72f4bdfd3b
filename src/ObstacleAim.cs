/*
 * A target obstacle that cannot be crushed. m_center swings back and forth about its Z axis
 * between two angles at m_aimSpeed degrees per second, with m_brick set at m_radius along the
 * centre's local up axis. ResetAimToBeginning orders the limits and stops the motion. Play starts
 * it, Update steps the angle each frame, and ResetAimToEnding jumps to the end angle. GetModelName
 * picks a model key from the child collider's name.
 */
using UnityEngine;


public class ObstacleAim : ObstacleBase
{
    private float m_start = 0;
    private float m_end = 0;
    public GameObject m_center;
    public GameObject m_brick;

    public float m_currentAngle = 0;

    private bool m_isStop = true;
    private bool m_positive = true;

    /// <summary>
    /// Zero, so AxialEuler multiplies by the identity rotation and returns its input unchanged.
    /// </summary>
    private Vector3 m_axial = new Vector3(0, 0, 0);

    public bool m_automaticallyAim = true;
    public float m_radius = 1.0f;

    public float m_aimSpeed = 10.0f;
    public float m_startAngle = 10.0f;
    public float m_endAngle = 50.0f;
    public override int GetSubType()
    {
        return 0;
    }

    /// <summary>
    /// Returns an empty string when there is no child BoxCollider or when its name matches neither
    /// known collider name.
    /// </summary>
    protected string GetModelNameUnity()
    {
        BoxCollider _collider = GetComponentInChildren<BoxCollider>();
        if (_collider != null)
        {
            if (_collider.gameObject.name.Equals("ObstacleAimcollider1"))
            {
                return "ObsA1";
            }
            if (_collider.gameObject.name.Equals("ObstacleAimcollider2"))
            {
                return "ObsA2";
            }
        }
        return string.Empty;
    }

    public override string GetModelName()
    {
        return this.GetModelNameUnity();
    }

    public override void Awake()
    {
        base.Awake();
        m_IsCanCrushed = false;
        // Awake resets first, which stops the motion, and then restarts it only when
        // m_automaticallyAim is set.
        ResetAimToBeginning();
        if (m_automaticallyAim) Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_isStop) return;

        if (m_positive)
        {
            m_currentAngle += Time.deltaTime * m_aimSpeed;
            // The reversal is checked after the step, so the angle can pass a limit by up to one
            // frame's step. For example, at 10 deg/s and 0.03 s a frame, 49.9 becomes 50.2 before
            // the direction flips.
            if (m_currentAngle >= m_end) m_positive = false;
        }
        else
        {
            m_currentAngle -= Time.deltaTime * m_aimSpeed;
            if (m_currentAngle <= m_start) m_positive = true;
        }

        // The angle is negated before it is applied about Z.
        m_center.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_currentAngle));

    }


    public override void OnCollisionRegister(Collision collision)
    {
    }

    /* 标靶启动 */
    public void Play()
    {
        m_isStop = false;
    }
    /* 重置 */
    public void ResetAimToBeginning()
    {
        // With startAngle 10 and endAngle 50, the swing runs from 10 up to 50, which takes 4 s at
        // speed 10. If startAngle is 60 and endAngle 20, the limits become 20 and 60 and the swing
        // starts downward. The current angle still begins at 60.
        if (m_startAngle <= m_endAngle)
        {
            m_start = m_startAngle;
            m_end = m_endAngle;
            m_positive = true;
        }
        else
        {
            m_start = m_endAngle;
            m_end = m_startAngle;
            m_positive = false;
        }

        m_currentAngle = m_startAngle;

        // The brick is placed using m_center's transform as it is at this moment, before the new
        // rotation is set on the next line.
        m_brick.transform.position = m_center.transform.TransformPoint(0, m_radius, 0);
        m_center.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_startAngle));

        m_isStop = true;
    }
    /* 抵达终点 */
    public void ResetAimToEnding()
    {
        // Does not change the stop flag or the direction. A running aim keeps going from the end
        // angle in its current direction.
        m_brick.transform.position = m_center.transform.TransformPoint(0, m_radius, 0);
        m_center.transform.rotation = AxialEuler(Quaternion.Euler(0, 0, -m_endAngle));

        m_currentAngle = m_endAngle;
    }

    public Quaternion AxialEuler(Quaternion rotation)
    {
        return rotation * Quaternion.Euler(m_axial);
    }

}//end obstacleaim
