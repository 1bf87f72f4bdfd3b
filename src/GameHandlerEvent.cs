/*
 * Polls touch input once per frame in LateUpdate and turns it into gesture callbacks. Start
 * installs OnPhone as the per-frame routine, and IsListen can pause polling. With two or more
 * touches, each pinch step becomes a Scroll call. A single touch produces ClickStart, then either
 * Click or DragStart/Drag/DragEnd, and finally a horizontal DragMove on release. While the static
 * isRocketStay is set, a held touch ramps the static rocketSliderSpeed and reports it through
 * RocketDrag. Each callback is a public delegate field that is invoked only when assigned.
 */
using UnityEngine;


public class GameHandlerEvent : MonoBehaviour
{
	private bool isDrag;
	private float m_delta;
	private float m_touchDistance;
	private float m_currentDistance;
	private Vector2 m_touchFirstPoint;
	private Vector2 m_touchSecondPoint;
	private Vector2 m_touchsTwoCenterPoint;
	private Vector2 m_touchsTwoCenterPosition;
	private bool isTouch;
	/// <summary>
	/// Read every frame by OnPhone. While it is false, the slider speed is held at 0 and no
	/// RocketDrag calls are made on the touch path.
	/// </summary>
	public static bool isRocketStay = false;
	private float moveX;
	/// <summary>
	/// Ramps from 0 toward 1 at 0.4 per second while a touch is held, so reaching the cap takes 2.5
	/// seconds.
	/// </summary>
	public static float rocketSliderSpeed;

	[SerializeField]
	private bool m_isListen = true;
	public bool IsListen{
		get{return m_isListen;}
		set { m_isListen = value;}
	}
	public onUpdate m_drawGizmos;
	public VoidVector3 m_onClick;
	public VoidVector3 m_onClickStart;
	public VoidVector3 m_onClickNGUI;
	public VoidVector3 m_onDragStart;
	public VoidVector3 m_onDrag;
	public VoidVector3 m_onDragEnd;
	public VoidFloatVector3 m_onScroll;
	public VoidFloat m_onDragMove;
	public RocketSlider m_OnRocketDrag;
	public RotateCannon m_RotateCannon;

	private onUpdate m_update;
	/// <summary>
	/// Compared against the mouse position in OnWindow to detect movement, and reset to this value
	/// after each mouse release.
	/// </summary>
	private Vector3 m_firstPoint = new Vector3(-1, -1, 0);
	private Vector3 m_lastPoint = Vector3.zero;

	
	void Start()
	{
		// LateUpdate calls m_update with no null check, and Unity runs Start before the first
		// LateUpdate.
		m_update = OnPhone;
	} 

	void LateUpdate()
	{
		// When listening is off, all gesture and slider state stays frozen as it was.
		if (IsListen == false)
			return;
		m_update();	
	}

	void OnPhone()
	{
		if (Input.touchCount >= 2)
		{
			// The pinch baseline is captured when either of the first two touches begins.
			if (Input.GetTouch(1).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Began)
			{
				m_touchFirstPoint = Input.GetTouch(0).position;
				m_touchSecondPoint = Input.GetTouch(1).position;
				m_touchsTwoCenterPoint = (m_touchFirstPoint + m_touchSecondPoint ) / 2;
				m_touchDistance = Vector2.Distance(m_touchFirstPoint, m_touchSecondPoint);
			}
            
			if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
			{
				m_touchFirstPoint = Input.GetTouch(0).position;
				m_touchSecondPoint = Input.GetTouch(1).position;
				m_currentDistance = Vector2.Distance(m_touchFirstPoint, m_touchSecondPoint);
				// The change is relative to the previous frame. For example, a distance going from
				// 200 to 220 gives 0.1. The baseline is then updated, so each frame reports only
				// its own increment. The center point stays at the value captured when the touch
				// began.
				m_delta = (m_currentDistance - m_touchDistance) / m_touchDistance;
				m_touchDistance = m_currentDistance;				
				Scroll(m_delta, m_touchsTwoCenterPoint);
			}	

			// A two-finger gesture always zeroes the rocket slider speed.
			rocketSliderSpeed = 0;
		}
		else
		{
			if (Input.touchCount == 1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					ClickStart(Input.GetTouch(0).position);
					isTouch = true;
					isDrag = false;
					// Remembered as the start point for the horizontal move that is computed on
					// release.
					m_lastPoint = Input.mousePosition;
                }
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if (!isDrag)
					{
						DragStart(Input.GetTouch(0).position);
						isDrag = true;
					}
					Drag(Input.GetTouch(0).position);
				}
				// A touch that never reached Moved counts as a click; otherwise it ends the drag.
				if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					isTouch = false;
					if (!isDrag)
					{
						Click(Input.GetTouch(0).position);
					}
					else
					{
						DragEnd(Input.GetTouch(0).position);
					}
					isDrag = false;
					// Horizontal world-space distance between this point and the start point,
					// handed to DragMove.
					moveX = (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Camera.main.ScreenToWorldPoint(m_lastPoint).x);
					m_lastPoint = Vector3.zero;
					DragMove(moveX);
				}	
			}
			else
			{
				isTouch = false;
			}

			if (isRocketStay)
			{
				if (isTouch)
				{
					// For example, at 60 frames per second each frame adds about 0.0067.
					rocketSliderSpeed += 0.4f * Time.deltaTime;
					if (rocketSliderSpeed >= 1f)
					{
						rocketSliderSpeed = 1;
					}
				}
				else
				{
					rocketSliderSpeed = 0;
				}
				if (Input.touchCount > 0)
				{
					// Sent every frame that has a touch, using the first touch and the current
					// ramped speed.
					RocketDrag(Input.GetTouch(0).position, rocketSliderSpeed);
				}
			}
			else
			{
				rocketSliderSpeed = 0;
			}
		}
	}
	
	void OnWindow()
	{
		if (Input.GetMouseButtonDown(0))
		{
			isDrag = false;
		}
		if (Input.GetMouseButton(0))
		{
			if (m_firstPoint != Input.mousePosition)
			{
				if (!isDrag)
				{
					DragStart(Input.mousePosition);
					isDrag = true;
				}
				Drag(Input.mousePosition);
				OnRotateCannon();
			}
			rocketSliderSpeed += 0.4f * Time.deltaTime;
			if (rocketSliderSpeed >= 1f)
			{
				rocketSliderSpeed = 1;
			}
		}
		else
		{
			rocketSliderSpeed = 0;
		}
		// In this routine, RocketDrag is sent every frame whether or not the button is held.
		RocketDrag(Input.mousePosition, rocketSliderSpeed);
		if (Input.GetMouseButtonUp(0))
		{
			if (!isDrag)
			{
				Click(Input.mousePosition);
			}
			else
			{
				DragEnd(Input.mousePosition);
			}
			isDrag = false;
			if (!isDrag)
			{
				m_firstPoint = Input.mousePosition;
				m_lastPoint = Input.mousePosition;
				ClickStart(Input.mousePosition);
			}
			m_firstPoint = new Vector3(-1, -1, 0);
			moveX = (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Camera.main.ScreenToWorldPoint(m_lastPoint).x);
			m_lastPoint = Vector3.zero;
			DragMove(moveX);
		}

        // The scroll wheel axis feeds the same Scroll callback that pinch uses.
        m_delta = Input.GetAxis("Mouse ScrollWheel");
        if (m_delta != 0)
        {
            Scroll(m_delta, Input.mousePosition);
        }
		
	}

	private void ClickStart(Vector3 point)
	{
		// Start taps over any UI object except the root or the "picMask" object go to the NGUI
		// callback. Click below excludes only the root.
		if (UICamera.hoveredObject != null && UICamera.hoveredObject.name != "UIRoot" && UICamera.hoveredObject.name != "picMask")
		{
			ClickNGUI(point);
		}
		else
		{
			if (m_onClickStart != null)
			{
				m_onClickStart(point);
			}
		}
	}

	private void Click(Vector3 point)
	{
		if (UICamera.hoveredObject != null && UICamera.hoveredObject.name != "UIRoot")
		{
			ClickNGUI(point);
		}
		else
		{
			if (m_onClick != null)
			{
				m_onClick(point);
			}
		}
	}
	
	private void ClickNGUI(Vector3 point)
	{
		if (m_onClickNGUI != null)
		{
			m_onClickNGUI(point);
		}
	}
    
    private void DragStart(Vector3 point)
    {
        if ( m_onDragStart != null)
        {
			m_onDragStart(point);
        }
    }
    
    private void Drag(Vector3 point)
    {
        if (m_onDrag != null)
        {
			m_onDrag(point);
        }
    }
    
    private void DragEnd(Vector3 point)
    {
        if (m_onDragEnd != null)
        {
			m_onDragEnd(point);
        }
    }
    
    private void Scroll(float delta, Vector3 point)
    {
        if (m_onScroll != null)
        {
            m_onScroll(delta, point);
        }
    }
    
   private void DragMove(float deltaX)
    {
		// A release over UI other than the root produces no horizontal move.
		if (UICamera.hoveredObject != null && UICamera.hoveredObject.name != "UIRoot")
		{
			return;
		}
        if (m_onDragMove != null)
        {
			m_onDragMove(deltaX);
        }
    }

	private void OnRotateCannon()
	{
		if (m_RotateCannon != null)
		{
			m_RotateCannon();
		}
	}

	private void RocketDrag(Vector3 fingerPos, float moveSpeed)
	{
		if (m_OnRocketDrag != null)
		{
			// Receivers get world coordinates, not screen pixels.
			Vector3 fingerTouchPos = Camera.main.ScreenToWorldPoint(fingerPos);
			m_OnRocketDrag(fingerTouchPos, moveSpeed);
		}
	}

	/// <summary>
	/// Destroying the host object stops all polling and callbacks.
	/// </summary>
	public void DestroyLocal()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Callback signatures for the public hook fields above.
	/// </summary>
	public delegate void VoidVector3(Vector3 point);
    public delegate void VoidFloat(float delta);
    public delegate void VoidFloatVector3(float delta,Vector3 point);
	public delegate void RocketSlider(Vector3 fingerPos, float moveSpeed);
	public delegate void RotateCannon();
    public delegate void onUpdate();
	
}
