/*
 * Doubles score for 10 seconds plus the skill bonus, for example 13 s with a bonus of 3, by
 * setting the game data's double-score flag on register and clearing it on cancel.
 */
using UnityEngine;

public class BuffScore : BuffBase
{
    
    public override void Initialization(float mAdditionalTime)
    {
        base.Initialization(mAdditionalTime);
        buffType = BuffType.doubleScore;
        propType = PropObstacleType.doubleScore;
        // A 0.2% per-count weight; when this is the smallest active entry, it drives
        // DoRandomProp's chance.
        propProbability = (float)(2.0 / 1000);
        max_BuffTime = 10 + mAdditionalTime;
        buffTime = max_BuffTime;
		buffIcon=CommonDefine.Effect_UIBuff_Score;
		buffIcon_bg=CommonDefine.Effect_UIBuff_Score_BG;
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        ModuleManager.GetGameDataModule().SetIsDoubleScore(true);
    }

    protected override void CancellationBuff()
    {
        base.CancellationBuff();
        ModuleManager.GetGameDataModule().SetIsDoubleScore(false);
    }
}
