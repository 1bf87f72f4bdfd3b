/*
 * Base for timed effects: subclasses set type, duration and icons in Initialization, whose base
 * call raises On_RefreshBuffTime through RegisterBuff, and the owner ticks OnUpdateBuff each
 * frame, then calls DestroyLocal to undo the effect.
 */
using UnityEngine;

public abstract class BuffBase
{
    public BuffType buffType;
    public PropObstacleType propType;

    public float propProbability;

    public float buffTime;
    public float max_BuffTime;

	public string buffIcon;
	public string buffIcon_bg;

    public bool isSendBuffEvent = true;
    /// <summary>
    /// Subclasses that set fields after calling this base method have those fields still unset when
    /// RegisterBuff raises its event.
    /// </summary>
    public virtual void Initialization(float mAdditionalTime)
    {
        RegisterBuff();
    }

    public virtual void OnUpdateBuff()
    {
        buffTime -= Time.deltaTime;
        // Fires on every tick once the time reaches zero, until the owner removes the buff; buffs
        // that clear isSendBuffEvent never raise it.
        if (buffTime <= 0 && isSendBuffEvent)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, buffType);
        }
    }

    public virtual void RefreshTime()
    {
        buffTime = max_BuffTime;
    }

    protected virtual void RegisterBuff()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshBuffTime, this);
    }

    protected virtual void CancellationBuff()
    {
       
    }

    public virtual void DestroyLocal()
    {
        CancellationBuff();
    }
}
