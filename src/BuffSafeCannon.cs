/*
 * Marks the game data as safe-cannon while active, for a duration of 1e8 seconds plus the
 * additional time, clearing the flag when cancelled.
 */
using UnityEngine;

public class BuffSafeCannon : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        base.Initialization(mAdditionalTime);
        buffType = BuffType.NewCannon;
        // The controller passes 0, so the duration is 1e8 s.
        max_BuffTime = 1e+8f + mAdditionalTime;
        buffTime = max_BuffTime;
		buffIcon="jineng_shuangbeijiangli";
		buffIcon_bg="jineng_shuangbeijiangli_2";
        

        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "1");
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ModuleManager.GetGameDataModule().SetIsSafeCannon(true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ModuleManager.GetGameDataModule().SetIsSafeCannon(false);
    }
}
