/*
 * Routes player input gestures into game-wide events. The constructor creates a listener object
 * and hooks three of its callbacks to the handlers here. Start taps, rocket slides and cannon
 * rotations are each rebroadcast through the shared event manager as a typed event, so other
 * systems react without referencing the listener.
 */
using UnityEngine;

public class GameHandlerController
{
    public GameHandlerEvent m_opListen;
    public string log = string.Empty;
    public bool canCostFatigue;
    public GameHandlerController()
    {
        // Constructing this controller spawns a new scene object carrying the listener. That
        // object persists until its DestroyLocal is called.
        m_opListen = new GameObject("HandleEventListener").AddComponent<GameHandlerEvent>();
        m_opListen.IsListen = true;
        m_opListen.m_onClickStart = new GameHandlerEvent.VoidVector3(OnClickStart);
		m_opListen.m_OnRocketDrag = new GameHandlerEvent.RocketSlider(OnRocketSlide);
		m_opListen.m_RotateCannon = new GameHandlerEvent.RotateCannon(OnRotateCannon);
	}

	public void OnClickStart(Vector3 point)
	{
		// A start tap is ignored when there is no player, when the player cannot emit, or while
		// the player is in any of the three rocket states.
		if (PlayerController.instance == null || !PlayerController.instance.IsCanEmission() || PlayerController.instance.m_playerType == PlayerType.RocketStay || PlayerController.instance.m_playerType ==  PlayerType.RocketExit || PlayerController.instance.m_playerType == PlayerType.RocketReady)
			return;
		// Broadcasts a switch to the emission state, and then enables buff listening.
		ZEntity<ZEventManager>.GetEntity ().EventDistribute (new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.EMISSION));

		// BUFF charge
		BuffLine.BuffListen = true;
	}

	public void OnRocketSlide(Vector3 fingerPos, float moveSpeed)
	{
		// Both values are boxed into an array in a fixed order: position, then speed. Receivers of
		// this event must unpack them in that order.
		object slideArgs = new object[2]{fingerPos, moveSpeed};
		ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_Refresh_Rocket_Slide, slideArgs));
	}

	private void OnRotateCannon()
	{
		ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_Refresh_Rotate_Cannon, null));
	}
}
