/*
 * Runs a puffer obstacle that bursts when its collider hits something, and that either kills the
 * player or is smashed by them. Awake attaches a PufferTriggerListen to the first collider, which
 * broadcasts this puffer's pufferIndex on On_PufferDeathByWall. Each puffer that has run Awake
 * hears that event and only the one with the matching index bursts, so indices must differ across
 * live puffers. Bursting hides the first child, leaves a pooled effect in the world for one second
 * and disables the child UITweeners. OnEnable shows the first child again.
 */
using UnityEngine;
using System.Collections;
using ZFrame.Event;

public class ObstaclePuffer : ObstacleBase
{
    private TweenElement tweens;
    /// <summary>
    /// 随机工具需要的唯一ID
    /// </summary>
    public int pufferIndex;

    private Transform Effect_baozha;
    public override void Awake()
    {
        base.Awake();
        m_IsCanCrushed = false;

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_PufferDeathByWall, OnDie);

        // The component check stops a reused object from gaining a second listener. With no
        // colliders, no listener is attached.
        if (m_colliders.Length > 0 && m_colliders[0].gameObject.GetComponent<PufferTriggerListen>() == null) {
            m_colliders[0].gameObject.AddComponent<PufferTriggerListen>();
            m_colliders[0].GetComponent<PufferTriggerListen>().ObstaclePuffer = this;
        }
    }

    public override int GetSubType()
    {
        return 3;
    }

    private void OnDie(System.Object mData) {
        if (this.pufferIndex == (int)mData) {
            // Spawned under the first child to take its position, then detached so that hiding
            // that child does not hide the effect.
            Effect_baozha = PoolManager.instance.poolEffect.DoSpawn("Effect_BubbleBreaking", this.transform.GetChild(0));
            transform.GetChild(0).gameObject.SetActive(false);
            Effect_baozha.parent = null;

            // DoDeSpawn returns whatever Effect_baozha holds one second later.
            ZCoroutineController.CoroutineInit(ZCoroutineType.EFFECTWAIT, DoDeSpawn());

            UITweener[] tweens = GetComponentsInChildren<UITweener>();
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].enabled = false;
            }
        }
    }

    IEnumerator DoDeSpawn() {
        yield return new WaitForSeconds(1);
        PoolManager.instance.poolEffect.DoDeSpawn(Effect_baozha);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        Init(false);
    }

    public void Init(bool isRespawn)
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public override string GetModelName()
    {
        return "ObstaclePuffer";
    }

    public override void OnCollisionRegister(Collision collision)
    {
        // In the spring state the puffer is smashed instead. It hides itself, and a pooled box
        // effect is placed one unit toward negative z under the same parent.
        if (ModuleManager.GetGameDataModule().IsSpring)
        {
            gameObject.SetActive(false);
            GameObject boxEffect = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2).gameObject;
            boxEffect.transform.position = gameObject.transform.position + new Vector3(0, 0, -1);
            boxEffect.transform.parent = gameObject.transform.parent;
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
            return;
        }
        // Checks run in order: spring, jump emission, shield, then None. Only the shield case
        // sends a message.
        if (PlayerController.instance.m_playerType == PlayerType.JumpEmission) return;
        if (ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield) {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }
        ReflexController.isReflexListen = false;
        if (PlayerController.instance.m_playerType == PlayerType.None) return;

        // Unlike ObstaclePoisonGas, the respawn screen and the crash-over event both follow at
        // once, with no OnRoleDeath call and no delay.
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);
        //友盟事件
        if (PlayerController.instance.currLevel != null)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", PlayerController.instance.currLevel.name), "1");
            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                //关卡次数，赌死
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "1");
                //关卡死亡次数（有进度）
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance());
                //关卡死亡人数（有进度）
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance());
                //关卡死亡次数（无进度）
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                //关卡死亡人数（无进度）
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
            }

        }
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OVERTYPE, OverType.CRASH_OVER));
    }
}
