/*
 * Broadcasts the linked puffer's pufferIndex on On_PufferDeathByWall for every collision this
 * collider enters.
 */
using UnityEngine;

public class PufferTriggerListen : MonoBehaviour
{
    public ObstaclePuffer ObstaclePuffer;

    private void OnCollisionEnter(Collision collision) {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PufferDeathByWall, ObstaclePuffer.pufferIndex);
    }
}
