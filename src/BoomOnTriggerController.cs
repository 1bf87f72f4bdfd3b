using System;
using UnityEngine;

/// <summary>
/// Sits on an element's collider object and receives the contacts that the role's
/// BoomOnTriggerListener forwards. It has no Unity callbacks of its own.
/// </summary>
public class BoomOnTriggerController : MonoBehaviour
{
    public bool IsListen = true;

    public Action<Collision> CollisionEnterBack;

    public Action<Collider> TriggerEnterBack;

    public static BoomOnTriggerController Instance(GameObject go)
    {
        BoomOnTriggerController controller = go.GetComponent<BoomOnTriggerController>();
        if (controller == null)
        {
            controller = go.AddComponent<BoomOnTriggerController>();
        }
        return controller;
    }

    public void EventDistribute(Collision collision)
    {
        if (IsListen && CollisionEnterBack != null)
        {
            CollisionEnterBack(collision);
        }
    }

    public void EventDistribute(Collider collider)
    {
        if (IsListen && TriggerEnterBack != null)
        {
            TriggerEnterBack(collider);
        }
    }
}
