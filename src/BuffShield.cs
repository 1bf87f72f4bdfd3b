/*
 * Shield that sets the game data's equipped-shield flag while active and plays on and off sounds.
 * In the last three seconds it raises a one-time blink event, and refreshing the timer turns the
 * blink off again.
 */
using UnityEngine;

public class BuffShield : BuffBase
{
    bool isBlink = false;
	float SaveTime = 0;
    public override void Initialization(float mAdditionalTime)
    {
        base.Initialization(mAdditionalTime);
        buffType = BuffType.shield;
        propType = PropObstacleType.shiled;
        propProbability = (float)(5.0 / 1000);
        max_BuffTime = 999999  + mAdditionalTime;
        buffTime = max_BuffTime;
		buffIcon=CommonDefine.Effect_UIBuff_Shield;
		buffIcon_bg=CommonDefine.Effect_UIBuff_Shield_BG;
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "3");
    }
    

    public override void OnUpdateBuff()
    {
        base.OnUpdateBuff();

        // isBlink keeps the event to a single raise per countdown instead of one every frame.
        if (buffTime<3&&!isBlink)
        {
            isBlink = true;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_ShieldBlinkActive, true);
        }
    }


    public override void RefreshTime()
    {
        base.RefreshTime();
		// Refreshing during the blink window switches the blink off, so it can fire again at the
		// next three-second mark.
		if (isBlink) {
			isBlink = false;
			EventDispatcher.Instance.InvokeTrigger (EventNameList.e_ShieldBlinkActive, false);
		}
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
		if (!ModuleManager.GetGameDataModule().IsEquipShield) {
			ModuleManager.GetGameDataModule().SetIsEquipShield(true);
		}
        ZAudioManager.Instantiate().PlayEffectAudio(CommonDefine.Audio_Props_Shield_On, 1);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        // The crash-refresh event is raised only when the shield was still equipped at
        // cancellation; the flag is cleared either way.
        if (ModuleManager.GetGameDataModule().IsEquipShield)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, false);
        }
        ModuleManager.GetGameDataModule().SetIsEquipShield(false);
        ZAudioManager.Instantiate().PlayEffectAudio(CommonDefine.Audio_Props_Shield_Off, 1);
    }
}
