/*
 * Two-second effect that switches the player to JumpEmission and plays the jump sound. Because
 * isSendBuffEvent is cleared, running out of time does not raise cancellation through BuffBase.
 */
using UnityEngine;

public class BuffJump : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        // Set before the base call so that RegisterBuff's event already carries the type and
        // maximum.
        buffType = BuffType.JumpCannon1;
        max_BuffTime = 2;
        base.Initialization(mAdditionalTime);
        buffTime = max_BuffTime;
		buffIcon="jineng_shuangbeijiangli";
		buffIcon_bg="jineng_shuangbeijiangli_2";
        isSendBuffEvent = false;
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "4");
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.JumpEmission));
        ZAudioManager.Instantiate().PlayEffectAudio(CommonDefine.Audio_Props_Jump, 1);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
    }
}
