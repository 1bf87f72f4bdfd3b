/*
 * Controls a rocket entry or exit point that switches the player's rocket state. Awake hooks the
 * first child collider's trigger callback to TriggerEnter, which reads the other collider's tag.
 * EnterRocket sends RocketReady and hides the rocket model, and ExitRocket sends RocketExit and
 * passes the parent MapElement to GetRocketEndMap.
 */
using UnityEngine;
using ZFrame.Event;
using KEngine;

public class RocketItem : ObstacleBase
{

    public Collider _collider;
    public GameObject rocketObj;
    public override void Awake()
    {
        // Without a collider no callback is registered, and the item never reacts.
        _collider = transform.GetComponentInChildren<Collider>();
        if (_collider != null) {
            m_collisionRegister = BoomOnTriggerController.Instance(_collider.gameObject);
            m_collisionRegister.TriggerEnterBack = TriggerEnter;
        }
    }

    protected override void Start()
    {

    }

    public override void OnEnable()
    {
        // Ten frames after enabling, the rocket model is shown unless this item's own collider is
        // tagged ExitRocket.
        KAsync.Start().WaitForFrames(10).Then(() => {
            rocketObj.gameObject.SetActive(true);
            if (_collider != null && _collider.tag == "ExitRocket") {
                rocketObj.gameObject.SetActive(false);
            }
        });
    }

    private void TriggerEnter(Collider other)
    {
        if (other.tag == "EnterRocket")
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.RocketReady));
            rocketObj.gameObject.SetActive(false);
        }
        else if (other.tag == "ExitRocket")
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.RocketExit));
            // Only the direct parent is searched for the MapElement.
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetRocketEndMap(transform.parent.GetComponent<MapElement>());
        }
    }

    public override void OnCollisionRegister(Collision collision)
    {
        
    }

    public override int GetSubType()
    {
        return 6;
    }

    public override string GetModelName()
    {
        return "ObstacleRocket";
    }
}
