using UnityEngine;

/// <summary>
/// Base of the obstacles. Awake hands every collider under the obstacle to a
/// BoomOnTriggerController, so the role's contacts reach OnCollisionRegister / OnTriggerRegister.
/// </summary>
public abstract class ObstacleBase : GroundBase
{
    protected bool m_IsCanCrushed = true;

    protected Collider[] m_colliders;

    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.Obstacle;
    }

    public virtual void Awake()
    {
        m_colliders = GetComponentsInChildren<Collider>(true);
        for (int i = 0; i < m_colliders.Length; i++)
        {
            BoomOnTriggerController triggerController = BoomOnTriggerController.Instance(m_colliders[i].gameObject);
            triggerController.CollisionEnterBack = OnCollisionRegister;
            triggerController.TriggerEnterBack = OnTriggerRegister;
        }
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }
}
