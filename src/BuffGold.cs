/*
 * Doubles gold for 20 seconds plus the skill bonus, for example 25 s with a bonus of 5, by setting
 * the game data's double-gold flag on register and clearing it on cancel.
 */
using UnityEngine;

public class BuffGold : BuffBase
{

    public override void Initialization(float mAdditionalTime)
    {
        // The base call runs RegisterBuff and its event before the type and times below are set.
        base.Initialization(mAdditionalTime);
        buffType = BuffType.doubleGold;
        propType = PropObstacleType.doubleStar;
        propProbability = (float)(2.0 / 1000);
        max_BuffTime = 20 + mAdditionalTime;
        buffTime = max_BuffTime;
		buffIcon=CommonDefine.Effect_UIBuff_Gold;
		buffIcon_bg=CommonDefine.Effect_UIBuff_Gold_BG;
    }


    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ModuleManager.GetGameDataModule().SetIsDoubleGold(true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ModuleManager.GetGameDataModule().SetIsDoubleGold(false);
    }
}
