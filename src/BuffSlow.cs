/*
 * Slows the game to 0.3 speed for 10 seconds plus the additional time. It puts the camera in slow
 * mode and shows a pooled particle effect under the main camera, which fades out during the final
 * half second. Cancellation restores speed 1, turns off camera slow, and returns the effect to the
 * pool.
 */
using UnityEngine;

public class BuffSlow : BuffBase
{
	
	Transform Effect_SlowTime;
	ParticleSystem particle_SlowTime;
	TweenElement tweenElement;
    public override void Initialization(float mAdditionalTime)
    {
        // Set before the base call so that RegisterBuff's event carries the type and maximum;
        // buffTime is set after it.
        buffType = BuffType.SlowTime;
        max_BuffTime = 10+ mAdditionalTime;
        base.Initialization(mAdditionalTime);
        buffTime = max_BuffTime;
		buffIcon="jineng_shuangbeijiangli";
		buffIcon_bg="jineng_shuangbeijiangli_2";
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "6");
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ZGameController.speedMultiply = 0.3f;
		ModuleManager.GetGameController.GetCameraController.SetSlow(true);
		Effect_SlowTime = PoolManager.instance.poolEffect.DoSpawnNew(CommonDefine.Effect_SlowTime,Camera.main.transform, 0);
		particle_SlowTime = Effect_SlowTime.GetComponentInChildren<ParticleSystem> ();
		particle_SlowTime.startColor = Color.white;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_Refresh_SpeedSlow, true);

        ZAudioManager.Instantiate().PlayEffectAudio(CommonDefine.Audio_Props_Slow_On, 1);
    }

    public override void OnUpdateBuff()
    {
        base.OnUpdateBuff();
		// The alpha drops by 2 per second, so starting from white (alpha 1) it reaches 0 over the
		// last 0.5 s.
		if (buffTime<=0.5f) {
			particle_SlowTime.startColor -= new Color (0, 0, 0, Time.deltaTime*2f);
		}
    }
	protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ZGameController.speedMultiply = 1f;
		ModuleManager.GetGameController.GetCameraController.SetSlow(false);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_Refresh_SpeedSlow, false);
		// The effect is despawned first and then passed to the tween helper.
		PoolManager.instance.poolEffect.DoDeSpawn(Effect_SlowTime);
		ViewTools.PlayTweenElement_Once(tweenElement, Effect_SlowTime, TweentriggerType._selected, 0);
    }
	public override void DestroyLocal ()
	{
		base.DestroyLocal ();
	}
}
