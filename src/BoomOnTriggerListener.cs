using System;
using UnityEngine;

/// <summary>
/// Sits on the role and hands its collisions and triggers to the callbacks PlayerController sets.
/// </summary>
public class BoomOnTriggerListener : MonoBehaviour
{
    public Action<Collision> m_onCollisionEnter;

    public Action<Collider> m_onTrightEnter;

    public static BoomOnTriggerListener Builder(GameObject go)
    {
        BoomOnTriggerListener listener = go.GetComponent<BoomOnTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<BoomOnTriggerListener>();
        }
        return listener;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (m_onCollisionEnter != null)
        {
            m_onCollisionEnter(collision);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (m_onTrightEnter != null)
        {
            m_onTrightEnter(other);
        }
    }
}
