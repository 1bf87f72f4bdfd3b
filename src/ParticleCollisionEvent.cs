/*
 * Forwards each particle hit's GameObject as the On_RoleDeathByPoisonGas event payload.
 */
using UnityEngine;

public class ParticleCollisionEvent : MonoBehaviour
{
    private void OnParticleCollision(GameObject other) {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RoleDeathByPoisonGas, other);
    }
}
