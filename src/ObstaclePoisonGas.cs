/*
 * Runs a poison-gas hazard that cycles a particle effect and a collision child on and off, and can
 * kill the player on contact. Init must be called to start the cycle. It takes the first child's
 * ParticleSystem and starts YiledOpenEffect after delayTime; that coroutine shows the gas and
 * hands off to YiledCloseEffect, which hides it and restarts YiledOpenEffect after loopTime, so
 * the two keep looping. Start wires the collider's BoomOnTriggerController callbacks and
 * subscribes to the particle-hit event raised by ParticleCollisionEvent. A contact runs the shared
 * death checks and reports the death, then shows the respawn screen half a second later.
 */
using UnityEngine;
using System.Collections;
using ZFrame.Event;

public class ObstaclePoisonGas : ObstacleBase
{
    /// <summary>
    /// Seconds the gas stays off between bursts, waited on every pass of YiledOpenEffect except the
    /// first.
    /// </summary>
    [Tooltip("播放间隔时间")]
    public float loopTime;

    /// <summary>
    /// Waited only once, before the first burst after Init.
    /// </summary>
    [Tooltip("延迟播放时间")]
    public float delayTime = 0;

    public GameObject colliderParent;
    public BoxCollider collider;

    public GameObject tween1Obj;

    public GameObject tween2Obj;

    private ParticleSystem effect;

    /// <summary>
    /// Set by OnEffectCollision when a GameObject whose name contains "mainrole" is hit, and
    /// cleared only by Init.
    /// </summary>
    private bool isTrigger = false;

    public override void Awake()
    {
        base.Awake();

        m_IsCanCrushed = false;
        // Random.Range with int arguments excludes the upper bound, so the suffix is 1 to 99.
        this.name = "ObstaclePoisonGas" + Random.Range(1, 100);
    }
    protected override void Start() {
        base.Start();

        if (collider == null) {
            collider = transform.GetComponentInChildren<BoxCollider>();
        }

        if (colliderParent == null) {
            // Find returns null when no child is named "collision", and .gameObject then throws,
            // so such a child is required whenever this field is left unassigned.
            colliderParent = transform.Find("collision").gameObject;
        }

        m_collisionRegister = BoomOnTriggerController.Instance(collider.gameObject);
        m_collisionRegister.CollisionEnterBack = OnCollisionRegister;
        m_collisionRegister.TriggerEnterBack = OnTriggerRegister;

        // The event carries no source, so each gas instance that has run Start receives every
        // particle hit.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RoleDeathByPoisonGas, OnEffectCollision);
    }
    public override void OnEnable()
    {
        base.OnEnable();
    }
    public void Init() {
        isTrigger = false;

        // With no children, effect stays unset and the burst cycle never starts.
        if (transform.childCount > 0) {
            effect = transform.GetChild(0).GetComponent<ParticleSystem>();
            this.StartCoroutine(YiledOpenEffect(true));
        }
    }

    IEnumerator YiledCloseEffect() {
        // The gas stays out for effect.duration plus one second. With a 2 s duration and loopTime
        // 3, it shows for 3 s and is then off for 3 s.
        yield return new WaitForSeconds(effect.duration + 1);

        effect.gameObject.SetActive(false);

        colliderParent.SetActive(false);

        this.StartCoroutine(YiledOpenEffect());
    }

    IEnumerator YiledOpenEffect(bool isFirst = false) {
        if (isFirst) {
            yield return new WaitForSeconds(delayTime);
        } else {
            yield return new WaitForSeconds(loopTime);
        }

        colliderParent.SetActive(false);

        effect.gameObject.SetActive(true);

        effect.Play();

        this.StartCoroutine(YiledCloseEffect());

        OpenCollider();
    }

    void OpenCollider() {
        colliderParent.SetActive(true);
    }

    public override int GetSubType()
    {
        return 4;
    }

    public override string GetModelName()
    {
        return "ObstaclePoisonGas";
    }
    public override void OnCollisionRegister(Collision collision)
    {
        if (ModuleManager.GetGameDataModule().IsSpring) return;
        if (PlayerController.instance.m_playerType == PlayerType.JumpEmission) return;
        if (ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield) {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }
        // Cleared after the shield check, so a shielded hit leaves it set, but before the None
        // check, so an idle player still clears it.
        ReflexController.isReflexListen = false;
        if (PlayerController.instance.m_playerType == PlayerType.None) return;

        // Here the death is reported at once and the respawn screen waits for YiledRoleDeath.
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.OnRoleDeath(PlayerType.Death_By_PoisonGas);

        //友盟事件
        if (PlayerController.instance.currLevel != null) {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", PlayerController.instance.currLevel.name), "1");
            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level) {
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
        this.StartCoroutine(YiledRoleDeath());
    }

    private void OnEffectCollision(System.Object mData) {
        if (isTrigger) return;
        GameObject obj = (GameObject)mData;
        if (obj.name.IndexOf("mainrole") > -1) {
            isTrigger = true;
        }
    }

    IEnumerator YiledRoleDeath() {
        yield return new WaitForSeconds(0.5f);
        //玩家死亡
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.Death_By_PoisonGas);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OVERTYPE, OverType.CRASH_OVER));
    }
}
