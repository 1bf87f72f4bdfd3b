/*
 * Keeps the playback speed of every Animator under this object in step with the global speed
 * multiplier in ZGameController. Awake caches the animators and subscribes to
 * On_Refresh_SpeedSlow, and OnDestroy removes the subscription. The multiplier is applied when the
 * object is enabled and again when the event arrives while the object is active.
 */
using UnityEngine;

public class GoldMuti : MonoBehaviour, IEventObject
{
    private Animator[] m_animators;
    // Use this for initialization
    void Awake()
    {
        // The default GetComponentsInChildren overload skips inactive objects, so children that
        // are inactive at Awake are left out of the cached array for good.
        m_animators = GetComponentsInChildren<Animator>();
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_Refresh_SpeedSlow, this);
    }



    public void OnTriggerEvent(object mValue)
    {
        ZEventData zData = mValue as ZEventData;
        switch (zData.m_eventId)
        {
            case EventNameList.On_Refresh_SpeedSlow:
                On_Refresh_SpeedSlow(zData.m_eventObject);
                break;
        }
    }

    void OnDestroy()
    {
        EventRegistrar.Builder.RemoveObject(EventNameList.On_Refresh_SpeedSlow, this);
    }

    private void OnEnable()
    {
        for (int i = 0; i < m_animators.Length; i++)
        {
            m_animators[i].speed = ZGameController.speedMultiply;
        }
    }

    private void On_Refresh_SpeedSlow(System.Object mValue)
    {
        bool _value = ((bool)mValue);
        // While this object is inactive the speeds are left as they are. OnEnable applies whatever
        // multiplier is current when the object comes back.
        if (this.gameObject.activeSelf)
        {
            for (int i = 0; i < m_animators.Length; i++)
            {
                m_animators[i].speed = ZGameController.speedMultiply;
            }
        }

    }
}
