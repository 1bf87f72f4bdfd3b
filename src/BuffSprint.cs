/*
 * Sprint lasting 3 seconds plus the skill bonus. On register it sets the sprint flag, readies the
 * player's combo state, detaches the player from its parent and pauses cannons, but only when not
 * already sprinting. Cancellation closes the combo state and resumes cannons.
 */
using UnityEngine;

public class BuffSprint : BuffBase
{
    public override void Initialization(float mAdditionalTime)
    {
        buffType = BuffType.sprint;
        propType = PropObstacleType.sprint;
        propProbability = (float)(1.0 / 1000);
        max_BuffTime = 3 + mAdditionalTime;
        base.Initialization(mAdditionalTime);
        // Outside normal matches the first run is halved: a bonus of 2 gives a maximum of 5 and a
        // start of 2.5 s, while RefreshTime later restores the full 5.
        buffTime = ModuleManager.GetGameController.m_mathchType == MatchType.NoramlGame ? max_BuffTime : max_BuffTime / 2;
		buffIcon=CommonDefine.Effect_UIBuff_Sprint;
		buffIcon_bg=CommonDefine.Effect_UIBuff_Sprint_BG;
        UmengUtils.m_builder.SendMessageByID(GAEventType.Item_Use, "5");
    }

    protected override void RegisterBuff()
    {
        base.RegisterBuff();
        // When IsSpring is already true, only the base event is raised and none of the sprint
        // setup runs.
        if (ModuleManager.GetGameDataModule().IsSpring == false)
        {
            ModuleManager.GetGameDataModule().SetIsSpring(true);
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.CombosReady));//通知player进入Prepare动作
            PlayerController.instance.transform.parent = null;
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PauseCannon, true);
        }
    }

    protected override void CancellationBuff()
    {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.CombosClose));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PauseCannon, false);
        base.CancellationBuff();
    }
}
