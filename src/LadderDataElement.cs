/*
 * Wraps one Ladder_Ladder row and looks up its up, stay and down rewards through the
 * LocalModelManager entity each time a getter is read. It also tells whether a higher tier exists,
 * and reads or sets a saved start-up effect flag.
 */
using LocalModels.Bean;

/// <summary>
/// 天梯段位: a Ladder_Ladder tier with its up / stay / down rewards.
/// </summary>
public class LadderDataElement
{
    public Ladder_Ladder LadderData;

    public LadderDataElement(Ladder_Ladder mData)
    {
        LadderData = mData;
    }

    private LocalModels.LocalModelManager LocalModelM
    {
        get { return ZEntity<LocalModels.LocalModelManager>.GetEntity(); }
    }

    public Ladder_Reward GetUpReward
    {
        get { return LocalModelM.GetLadder_RewardModelInstance().GetElementById(LadderData.upReward); }
    }

    public Ladder_Reward GetStayReward
    {
        get { return LocalModelM.GetLadder_RewardModelInstance().GetElementById(LadderData.stayReward); }
    }

    public Ladder_Reward GetDownReward
    {
        get { return LocalModelM.GetLadder_RewardModelInstance().GetElementById(LadderData.downReward); }
    }

    /// <summary>
    /// 最高段位: no tier above this one
    /// </summary>
    public bool IsHightLadder()
    {
        // Tier ids are taken as consecutive, so a tier is the highest when no row has its ID + 1;
        // with tiers 1 to 5, only tier 5 returns true.
        return LocalModelM.GetLadder_LadderModelInstance().GetElementById(LadderData.ID + 1) == null;
    }

    /// <summary>
    /// 开局段位特效本赛季是否已播放
    /// </summary>
    public bool IsShowStartUpEffect
    {
        // One prefs key is shared by every element rather than kept per tier;
        // LadderDataModule.EndSeason sets it back to 0 so the effect can play again next season.
        get { return ModulePrefs.GetInt(CommonDefine.filed_CanShowStartUpEffect, 0) == 1; }
    }

    public void SetIsShowStartUpEffect()
    {
        ModulePrefs.SetInt(CommonDefine.filed_CanShowStartUpEffect, 1);
    }
}
