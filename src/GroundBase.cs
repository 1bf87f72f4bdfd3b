/*
 * Base for background elements: it reports type BackGround with subtype 0. It routes
 * collision-enter events from its own collider to the abstract OnCollisionRegister, and
 * trigger-enter events to OnTriggerRegister.
 */
using UnityEngine;


public abstract class GroundBase : ElementObject
{
    protected BoomOnTriggerController m_collisionRegister;

    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.BackGround;
    }

    public override int GetSubType()
    {
        return 0;
    }
    
    public abstract void OnCollisionRegister(Collision collision);

    /// <summary>
    /// Does nothing by default, so subclasses that care about triggers must override it.
    /// </summary>
    protected virtual void OnTriggerRegister(Collider collider)
    {

    }

    // Use this for initialization
    protected virtual void Start()
    {
        Collider _collider = gameObject.GetComponent<Collider>();
        if (_collider)
        {
            // The hooks are wired only when a Collider sits on this same GameObject. Subclasses
            // that override Start must call base.Start, or they receive no callbacks.
            m_collisionRegister = BoomOnTriggerController.Instance(_collider.gameObject);
            m_collisionRegister.CollisionEnterBack = OnCollisionRegister;
            m_collisionRegister.TriggerEnterBack = OnTriggerRegister;

        }
    }
}
