/*
 * Moves one spawned role from cannon to cannon by swapping a per-frame callback. SwitchType stores
 * the new m_playerType, runs that state's entry code and puts the matching movement method in
 * m_onUpdate; Update calls it every frame unless paused. Building instantiates the role prefab,
 * makes it the static instance and subscribes its event handlers; Start then caches animators,
 * colliders and renderers and either loads the role into its starting cannon or restarts it in
 * rocket mode from a respawn point. Every flight callback raises m_gameDataModule.Distance to the
 * highest height reached, and ZEventManager events tell the camera what to look at. DestroyLocal
 * removes the subscribed handlers before destroying the object; OnDestroy does not.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KEngine;

/**
 * 玩家控制器
 */
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Signature shared by m_onUpdate and m_onEffectUpdate; each state installs its own method, and
    /// assigning null stops movement without changing m_playerType.
    /// </summary>
    delegate void OnUpdate();

    /// <summary>
    /// The single live controller. Building destroys the previous one through DestroyLocal before
    /// it assigns a new one.
    /// </summary>
    public static PlayerController instance = null;

    /// <summary>
    /// World units per adjusted second, used by OnUpdateEmission, OnUpdateReflex and
    /// OnUpdateRoleGoCannon; at 20 and a 0.016 s frame the role moves 0.32 units.
    /// </summary>
    public float m_emissionSpeed = 20f;

    //连击起飞之前的速度
    private static Vector3 ballMoveVector;

    /// <summary>
    /// Animator on role/mainrole, found in Start. PlayAniamtion, OnBomb and the pause code skip it
    /// when it is null.
    /// </summary>
    private Animator m_aniamtor;

    /// <summary>
    /// Animator on the role child. It plays jumpStart, jumpEnd and idle and is the parent transform
    /// for every shield effect spawned here.
    /// </summary>
    private Animator m_roleAnimator;

    /// <summary>
    /// 标志当前对象是否碰到反射器
    /// </summary>
    public bool isReflecting;

    /// <summary>
    /// Set once OnUpdateJumpEmission has played jumpEnd, so the end animation starts only once per
    /// jump; DoJumpEmission clears it.
    /// </summary>
    public bool isJumped;

    /// <summary>
    /// True from DoJumpEmission until the next LOAD. While it is set, SwitchType skips its general
    /// in-cannon broadcast, and LOAD sends that broadcast itself after resetting the jump.
    /// </summary>
    private bool isJumpSucess;

    /// <summary>
    /// IsCanEmission refuses a launch while this is true; EMISSION and the LOAD that ends a jump
    /// clear it.
    /// </summary>
    public bool isJumping;  //跳跃button点击产生的状态；

    /// <summary>
    /// Set by CombosReady. LOAD clears it ten frames later, and IsCanEmission refuses launches
    /// until then.
    /// </summary>
    public bool isLevelSprint;

    /// <summary>
    /// Material of the first SkinnedMeshRenderer found under the role; a poison gas death recolours
    /// it.
    /// </summary>
    private Material roleMaterial;

    // 时间暂停状态
    private bool isPause;

    /// <summary>
    /// Three pooled shield effects. The start effect plays on equip, the loop effect replaces it
    /// 0.5 s later while the shield stays equipped, and the end effect plays on a crash and is
    /// despawned by YieldToEnd.
    /// </summary>
    [SerializeField]
    private Transform effect_Shield_Start;
    [SerializeField]
    private Transform effect_Shield_Loop;
    [SerializeField]
    private Transform effect_Shield_End;

    /// <summary>
    /// Direction passed to the loop effect in DoShowCrashShield: (1, 1, 0) when the role is left of
    /// x = 0, (-1, 1, 0) otherwise.
    /// </summary>
    private Vector3 effect_direction;

    /// <summary>
    /// 是否满足触发动画条件
    /// </summary>
    private bool canShield;

    /// <summary>
    /// Target of OnUpdateEmissionBack, the first child of the cannon the role bounces back to. When
    /// it is null, OnUpdateEmissionBack searches the scene for a cannon itself.
    /// </summary>
    public Transform currMoveTowards;

    /// <summary>
    /// 发射过程中，炸开的那一枚炮弹
    /// </summary>
    private ZSBoomAbstract m_BeforeCannonBase;

    /// <summary>
    /// True while a shield bounce is running. Refresh_ArriveCannon clears it and cancels the shield
    /// buff, and a breaking shield crash clears it as well.
    /// </summary>
    public bool isShieldActive;

    /// <summary>
    /// The child named Trail, shown while flying and hidden 0.3 s after loading.
    /// </summary>
    private GameObject main_trail;
    /// <summary>
    /// Particle trail that SetTrail spawns when ViewTools.IsNormalSpeed is false; turning the trail
    /// off stops it and detaches it.
    /// </summary>
    private ParticleSystem slow_trail;
    /// <summary>
    /// The child named Rocket. It is visible only in the rocket states and right after a respawn.
    /// </summary>
    public GameObject main_Rocket;
    //放置触发炸弹的时候，由上一帧传回来的cannbase
    private ZSBoomAbstract switchTriggerSafeCannon;

    //用于存储当前碰撞器是否激活
    private bool colliderEnable;

    /// <summary>
    /// Created in Start to forward collisions to OnListenEnter and triggers to m_onTrightEnter;
    /// OnRoleDeath clears the collision side.
    /// </summary>
    private BoomOnTriggerListener m_collisionListen;

    /// <summary>
    /// 当前状态对应Update(外接回调)
    /// </summary>
    private OnUpdate m_onUpdate;

    /// <summary>
    /// 表现层效果回调
    /// </summary>
    private OnUpdate m_onEffectUpdate;

    //碰撞器
    private Collider[] m_colliders;

    /// <summary>
    /// The role's own BoxCollider, which SetCollidersLarger widens; m_colliderScale holds its
    /// original size so it can be restored.
    /// </summary>
    private BoxCollider m_collider;

    private Vector3 m_colliderScale;

    //渲染器
    private Renderer[] m_renderers;

    /// <summary>
    /// m_index of the cannon the role last loaded into. It is set only for cannons that are not
    /// BoomStaticAutoLaunch.
    /// </summary>
    public int m_currentCannonID;

    /// <summary>
    /// 当前元素块ID
    /// </summary>
    public int m_currentElementIndex;

    /// <summary>
    /// 当前火炮基座
    /// </summary>
    [SerializeField]
    private ZSBoomAbstract m_currentCannonBase;

    /// <summary>
    /// 上一个炮台
    /// </summary>
    private ZSBoomAbstract m_lastCurrentCB;

    /// <summary>
    /// 跳跃火炮Transform
    /// </summary>
    private ZSBoomAbstract m_jumpCannonBase;

    /// <summary>
    /// 下一个目标火炮Transform
    /// </summary>
    private ZSBoomAbstract m_NextCannonBase;
    /// <summary>
    /// Target of OnUpdateJumpEmission: the next cannon's barrel, or the cannon itself when it has
    /// no barrel.
    /// </summary>
    private Transform m_NextCannonTransform;

    /// <summary>
    /// 当前玩家类型
    /// </summary>
    public PlayerType m_playerType;

    /// <summary>
    /// 玩家Y轴唯一位置，用于辅助计算相对距离
    /// </summary>
    private float m_startHeight;

    //gamestate
    private GameDataModule m_gameDataModule;

    /// <summary>
    /// 发射特效
    /// </summary>
    private GameObject m_emissionEffect;

    /// <summary>
    /// Animator speed read in Start. Every SwitchType and every unpause restore it, since OnBomb
    /// can change the speed.
    /// </summary>
    private float m_animatorSpeed;

    /// <summary>
    /// The direct child named Hitpoint, found in Start. ActiveEmissionEffect places Effect_Role
    /// there, so the prefab needs this child.
    /// </summary>
    public GameObject m_hitpoint;

    /// <summary>
    /// Next Time.time at which paused Update flips the colliders; each flip pushes it 0.2 s
    /// further.
    /// </summary>
    private float ptime;

    /// <summary>
    /// Collider state that flips while paused. It is separate from colliderEnable, which holds the
    /// state saved at the moment of pausing.
    /// </summary>
    private bool m_colliderEnable;

    /// <summary>
    /// True while the role sits in a BoomStaticAutoLaunch cannon. It limits the charge animation,
    /// the half time scale and the camera zoom to once per cannon; loading into any other cannon
    /// clears it.
    /// </summary>
    private bool m_isStill;

    private GameObject eff_jump1;

    private GameObject eff_jump2;

    /// <summary>
    /// Set by DoJump3Emission. While it is true, IsCanUseProp refuses JumpCannon3.
    /// </summary>
    public bool isCanJumpNext;

    /// <summary>
    /// Height for this frame: y minus m_startHeight plus the controller's saveDistance. The data
    /// module stores it only when it beats the stored best; for example y 42, start 10 and saved
    /// 100 give 132.
    /// </summary>
    private float m_distance;

    /// <summary>
    /// Upward speed during the combo sprint. It starts at 25, is raised to 30 after 0.65 s, then
    /// decays by 5 per second to a floor of 20.
    /// </summary>
    [SerializeField]
    private float combos_speed;

    /// <summary>
    /// 反射器相关
    /// </summary>
    public ReflexController reflexScriptControll;

    /// <summary>
    /// Reflector last entered through SetCurrentReflex. A second call for the same reflector is
    /// ignored, and LOAD clears it.
    /// </summary>
    ObstacleReflex currentReflex;

    /// <summary>
    /// The reflector that SetCurrentReflex replaced most recently.
    /// </summary>
    ObstacleReflex lastReflex;

    private Vector3 lastPlayerUp;

    private Vector3 previousEmsPos;

    /**
     * 构建控制器对象
     */
    public static PlayerController Building(ZSBoomAbstract cannonBase,int selectRoleId)
    {
        // Only one role may exist. The old one is torn down, which also removes its listeners,
        // before the new prefab is created.
        if (instance != null)
        {
            instance.DestroyLocal();
        }
        // The static rocket flag outlives any instance, so each build starts with it off.
        GameHandlerEvent.isRocketStay = false;

        //current player
        GameDataModule mDataModule = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        // Records the chosen role id. The gift sheet entry for the same id names the prefab, which
        // is loaded from Prefabs/GamePre/GameRole/.
        mDataModule.LastPlayRoleId = selectRoleId;

        LocalModels.Bean.Gift_Sheet1 gift = mDataModule.GetGiftDataById(selectRoleId);
        string RolePrefab = gift.RoleModelName;

        GameObject gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/GamePre/GameRole/" + RolePrefab));

        // The component is added at run time, so its serialized fields start empty and Start runs
        // later. Anything Start reads, such as m_currentCannonBase, must be set here first.
        PlayerController playerController = gameObject.AddComponent<PlayerController>();
        instance = playerController;
        // Subscribing happens before Start, so Refresh_IsEquipShield runs immediately with the
        // current shield flag, on the role animator looked up here.
        playerController.m_roleAnimator = playerController.transform.Find("role").GetComponent<Animator>();
        playerController.RegisterEvent();
        playerController.m_currentCannonBase = cannonBase;
        // The prefab must have children named Trail and Rocket and a SkinnedMeshRenderer; if one
        // is absent these lookups throw.
        playerController.main_trail = playerController.transform.Find("Trail").gameObject;
        playerController.main_Rocket = playerController.transform.Find("Rocket").gameObject;
        playerController.roleMaterial = playerController.transform.GetComponentInChildren<SkinnedMeshRenderer>().material;

        // The rocket starts hidden; the rocket states and a respawn show it.
        ViewTools.setGameObjectActive(playerController.main_Rocket,false);

        // Reuses a ReflexController already on the prefab or adds one, so Update can always call
        // mUpdate on it.
        ReflexController existingReflex = instance.gameObject.GetComponent<ReflexController>();
        if (existingReflex==null)
        {
            instance.reflexScriptControll = instance.gameObject.AddComponent<ReflexController>();
        }
        else
        {
            instance.reflexScriptControll = existingReflex;
        }
        return playerController;
    }

    public Animator GetAniamtor { get { return m_aniamtor; } }

    /// <summary>
    /// Looked up on every access; the state is not cached here.
    /// </summary>
    public GameState GetGameState
    {
        get
        {
            return ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME);
        }
    }

    #region Mono

    /// <summary>
    /// Every listener added here has a matching removal in CancellationEvent. Keep the two lists in
    /// step so DestroyLocal removes every handler.
    /// </summary>
    public void RegisterEvent()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_IsEquipShield, Refresh_IsEquipShield);
        // Applies the current shield flag once, so a shield equipped before this role was built
        // still appears.
        Refresh_IsEquipShield(ModuleManager.GetGameDataModule().IsEquipShield);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_ShieldCrash, Refresh_ShieldCrash);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_ArriveCannon, Refresh_ArriveCannon);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_ShieldBlinkActive, e_ShieldBlinkActive);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_PausePlayer, e_PausePlayer);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OnBoundary_H, e_OnBoundary_H);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OnBoundary_V, e_OnBoundary_V);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RoleTriggerSwitch, OnRoleTriggerSwitch);
    }
    private void CancellationEvent()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_IsEquipShield, Refresh_IsEquipShield);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_ShieldCrash, Refresh_ShieldCrash);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_ArriveCannon, Refresh_ArriveCannon);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_ShieldBlinkActive, e_ShieldBlinkActive);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_PausePlayer, e_PausePlayer);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_OnBoundary_H, e_OnBoundary_H);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_OnBoundary_V, e_OnBoundary_V);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_RoleTriggerSwitch, OnRoleTriggerSwitch);
    }

    /// <summary>
    /// 当到达炮台时重置开盾条件
    /// </summary>
    /// <param name="mValue"></param>
    private void Refresh_ArriveCannon(object mValue)
    {
        // Reaching any cannon lets the next crash be handled again. It also ends a running shield
        // bounce: the flag is cleared, the shield is unequipped, its buff is cancelled and the
        // bounce movement stops.
        canShield = true;

        if (isShieldActive)
        {
            isShieldActive = false;
            ModuleManager.GetGameDataModule().SetIsEquipShield(false);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.shield);

            m_onUpdate = null;
        }
    }

    private void e_ShieldBlinkActive(object mValue)
    {
        // Shows or hides the xiaoshi child of the loop effect. Nothing happens while no loop
        // effect exists.
        bool isVisible = (bool)mValue;
        if (effect_Shield_Loop != null)
        {
            effect_Shield_Loop.Find("xiaoshi").gameObject.SetActive(isVisible);
        }
    }

    /// <summary>
    /// 是否开启护盾
    /// </summary>
    /// <param name="mValue"></param>
    private void Refresh_IsEquipShield(object mValue)
    {
        bool isShield = (bool)mValue;

        // Equipping first despawns any start effect left from an earlier equip. A fresh one is
        // then spawned, and YieldToLoop exchanges it for the loop effect 0.5 s later.
        if (isShield)
        {

            if (effect_Shield_Start != null)
            {
                PoolManager.instance.poolEffect.Despwan(effect_Shield_Start, true);
                effect_Shield_Start = null;
            }
            effect_Shield_Start = PoolManager.instance.poolEffect.DoSpawn(CommonDefine.Effect_Shield_Start, m_roleAnimator.transform);
            StartCoroutine(YieldToLoop());
        }
        else
        {
            // Unequipping removes both the start and the loop effect, and hides the loop's xiaoshi
            // child before the loop returns to the pool.
            if (effect_Shield_Start != null)
            {
                PoolManager.instance.poolEffect.Despwan(effect_Shield_Start, true);
                effect_Shield_Start = null;
            }

            if (effect_Shield_Loop != null)
            {
                effect_Shield_Loop.Find("xiaoshi").gameObject.SetActive(false);
                PoolManager.instance.poolEffect.DoDeSpawn(effect_Shield_Loop);
            }
            effect_Shield_Loop = null;
        }
    }

    /// <summary>
    /// Despawns the crash end effect 0.5 s after both crash paths start it.
    /// </summary>
    IEnumerator YieldToEnd()
    {
        yield return new WaitForSeconds(0.5f);
        if (effect_Shield_End != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(effect_Shield_End);
            effect_Shield_End = null;
        }
    }

    /// <summary>
    /// Reads the shield flag again after the delay, because the shield may have been removed in
    /// between. If it is still on, the loop effect is spawned and initialised; if not, the start
    /// effect is despawned.
    /// </summary>
    IEnumerator YieldToLoop()
    {
        yield return new WaitForSeconds(0.5f);
        if (ModuleManager.GetGameDataModule().IsEquipShield)
        {
            m_onEffectUpdate = null;
            effect_Shield_Loop = PoolManager.instance.poolEffect.DoSpawn(CommonDefine.Effect_Shield_Loop, m_roleAnimator.transform);
            effect_Shield_Loop.GetComponent<Effect_Shield>().Init();
        }
        else
        {
            if (effect_Shield_Start != null)
            {
                PoolManager.instance.poolEffect.Despwan(effect_Shield_Start, true);
                effect_Shield_Start = null;
            }
        }
    }

    /// <summary>
    /// 刷新护盾撞击效果
    /// </summary>
    /// <param name="mValue"></param>
    private void Refresh_ShieldCrash(object mValue)
    {
        // canShield lets one crash through per cannon arrival. false means the shield broke: the
        // loop effect is exchanged for a detached end effect and canShield is reset at once. true
        // during EMISSION starts the bounce back and leaves canShield false until the next
        // arrival. true in any other state only uses canShield up.
        bool shieldHolds = (bool)mValue;
        if (canShield)
        {
            canShield = false;
            if (!shieldHolds)
            {
                if (effect_Shield_Loop != null)
                {
                    effect_Shield_Loop.Find("xiaoshi").gameObject.SetActive(false);
                    PoolManager.instance.poolEffect.DoDeSpawn(effect_Shield_Loop);
                }
                effect_Shield_Loop = null;
                effect_Shield_End = PoolManager.instance.poolEffect.DoSpawn(CommonDefine.Effect_Shield_End, m_roleAnimator.transform);
                // Detached so the end effect stays where the crash happened while the role moves
                // on.
                effect_Shield_End.parent = null;
                // StartCoroutine needs an active object. When the role is inactive, the end effect
                // stays until the next DoShowCrashShield despawns it.
                if (this.gameObject && this.gameObject.active)
                {
                    StartCoroutine(YieldToEnd());
                }
                canShield = true;
                if (isShieldActive)
                {
                    isShieldActive = false;
                }


            }
            else if (shieldHolds && m_playerType == PlayerType.EMISSION)
            {
                DoShowCrashShield();
            }
        }
    }

    /// <summary>
    /// 执行撞击弹回
    /// </summary>
    private void DoShowCrashShield(ZSBoomAbstract safeCannon = null)
    {
        // Sends the role back to a cannon. The current cannon is used when it is active; otherwise
        // safeCannon, or m_lastCurrentCB when none is given, takes its place. safeCannon is also
        // kept in switchTriggerSafeCannon as the fallback for OnUpdateEmissionBack.
        m_onUpdate = null;
        if (safeCannon == null)
        {
            safeCannon = m_lastCurrentCB;
        }
        if (m_currentCannonBase == null)
        {
            m_currentCannonBase = safeCannon;
        }
        switchTriggerSafeCannon = safeCannon;
        if (m_currentCannonBase != null && m_currentCannonBase.gameObject.active)
        {
            // The cannon is emptied and kept in m_BeforeCannonBase so that OnUpdateEmissionBack
            // can name it in its arrival events.
            m_currentCannonBase.SwitchBoomType(BoomType.EMPTY_TYPE);
            currMoveTowards = m_currentCannonBase.transform.GetChild(0);
            m_BeforeCannonBase = m_currentCannonBase;

        }
        else
        {
            currMoveTowards = null;
        }
        // Cleared so the role counts as not loaded while it bounces.
        m_currentCannonBase = null;

        isShieldActive = true;

        // Replays TweenScale and TweenRotation from the start, so the prefab must carry both
        // components; LOAD stops and rewinds them.
        TweenScale mScale = GetComponent<TweenScale>();
        mScale.ResetToBeginning(false);
        mScale.Play(true);

        TweenRotation mRotation = GetComponent<TweenRotation>();
        mRotation.ResetToBeginning(false);
        mRotation.Play(true);

        if (effect_Shield_End != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(effect_Shield_End);
            effect_Shield_End = null;
        }
        effect_Shield_End = PoolManager.instance.poolEffect.DoSpawn(CommonDefine.Effect_Shield_End, m_roleAnimator.transform);
        effect_Shield_End.parent = null;
        StartCoroutine(YieldToEnd());

        // Movement stays stopped until the delayed step below installs OnUpdateEmissionBack.
        m_onUpdate = null;
        effect_direction = Vector3.zero;
        // A role at x = -2 gets (1, 1, 0), pointing the loop effect up and toward x = 0.
        if (transform.position.x < 0)
        {
            effect_direction = new Vector3(1, 1, 0);
        }
        else
        {
            effect_direction = new Vector3(-1, 1, 0);
        }
        // After 0.1 s the loop effect, if there is one, is detached and SetEffect receives the
        // role and this direction.
        KAsync.Start().WaitForSeconds(0.1f).Then(() =>
        {
            if (effect_Shield_Loop)
            {
                effect_Shield_Loop.parent = null;
                effect_Shield_Loop.GetComponent<Effect_Shield>().SetEffect(this.transform, effect_direction);
            }
        });

        // Shakes the camera with SHAKEFree, returns it to the player after 0.15 s and only then
        // starts the bounce movement, and only if the role is still in EMISSION. Three seconds
        // later m_onEffectUpdate is cleared.
        KAsync.Start(() => {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.SHAKEFree));

        }).WaitForSeconds(0.15f).Then(() =>
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYER));

            if (m_playerType == PlayerType.EMISSION)
            {
                m_onUpdate = OnUpdateEmissionBack;
            }
        }).WaitForSeconds(3).Then(() =>
            {
                if (m_onEffectUpdate != null)
                {
                    m_onEffectUpdate = null;
                }
            });


    }

    /// <summary>
    /// 撞击后弹回的效果
    /// </summary>
    private void OnUpdateEmissionBack()
    {
        // Without a target, the first ZSBoomAbstract under the first MapElement in the scene is
        // used. Any exception in that lookup, such as when no element is found, falls back to
        // switchTriggerSafeCannon, which is emptied, used and then cleared.
        if (currMoveTowards == null)
        {
            try
            {
                currMoveTowards = GetGameState.GetGameController.GetSceneController.transform.GetComponentInChildren<MapElement>().GetComponentInChildren<ZSBoomAbstract>().transform.GetChild(0);
            }
            catch (System.Exception)
            {
                switchTriggerSafeCannon.SwitchBoomType(BoomType.EMPTY_TYPE);
                currMoveTowards = switchTriggerSafeCannon.transform.GetChild(0);
                m_BeforeCannonBase = switchTriggerSafeCannon;
                switchTriggerSafeCannon = null;
            }
        }

        // Speed is four times the remaining distance, kept between 5 and 25. At 3 units it moves
        // 12 per second; under 1.25 units it stays at 5; beyond 6.25 units it is capped at 25.
        float ballRunSpeed = Mathf.Clamp(Vector3.Distance(this.transform.position, currMoveTowards.position) * 4, 5, 25);// 通过距离控制球的速度[5.25]
        this.transform.position = Vector3.MoveTowards(this.transform.position, currMoveTowards.position, ballRunSpeed * Time.deltaTime);
        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;

        if (m_distance > m_gameDataModule.Distance) m_gameDataModule.Distance = m_distance;
        // MoveTowards returns the target itself once the step covers the gap, so the exact zero
        // test is reached. Arrival passes m_BeforeCannonBase to CC_REFRESH_CURRENTCANNON and to
        // Refresh_IsArrivePronp, then turns reflex listening back on.
        if (Vector3.Distance(this.transform.position, currMoveTowards.position) == 0) //撞击后弹回到炮台
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CURRENTCANNON, m_BeforeCannonBase));
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData(EventNameList.Refresh_IsArrivePronp, m_BeforeCannonBase)); //同时告诉propsBtn现在玩家为发射态
            isReflecting = false;
            ReflexController.isReflexListen = true;
        }


    }

    /// <summary>
    /// 响应时间暂停/继续的事件
    /// </summary>
    /// <param name="mValue"></param>
    private void e_PausePlayer(object mValue)
    {
        // Pausing saves the first collider's state and freezes the current cannon; Update then
        // blinks the colliders every 0.2 s. Resuming restores the saved collider state, and only
        // while a cannon is held also restores the animator speed, the cannon and the idle
        // animation.
        isPause = (bool)mValue;
        if (isPause)
        {
            colliderEnable = m_colliders[0].enabled;
            if (m_currentCannonBase != null)
            {
                m_currentCannonBase.PauseClearBomb();
            }
        }
        else
        {

            SetCollidersEnabled(colliderEnable);
            if (m_currentCannonBase != null)
            {
                if (m_aniamtor != null)
                {
                    m_aniamtor.speed = m_animatorSpeed;
                }
                m_currentCannonBase.PauseReturn();
                PlayAniamtion("idle");
            }
        }

    }

    /// <summary>
    /// Only drops the reference; m_playerType and the transform parent stay as they are.
    /// </summary>
    public void SetCurrCannonNull()
    {
        m_currentCannonBase = null;

    }

    public ZSBoomAbstract CurrentCannonBase
    {
        get
        {
            return m_currentCannonBase;
        }
    }

    /// <summary>
    /// Start runs after Building has set m_currentCannonBase, so m_startHeight comes from that
    /// cannon's barrel height; without a barrel it stays 0 and distances count from y 0.
    /// </summary>
    private void Start()
    {
        m_gameDataModule = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);

        m_collisionListen = BoomOnTriggerListener.Builder(gameObject);
        m_collisionListen.m_onCollisionEnter = OnListenEnter;
        m_collisionListen.m_onTrightEnter = m_onTrightEnter;
        // The prefab must have role/mainrole and role children; the speed of the mainrole animator
        // is saved as the normal speed.
        m_aniamtor = transform.Find("role/mainrole").GetComponent<Animator>();
        if (m_aniamtor)
        {
            m_animatorSpeed = m_aniamtor.speed;
        }

        m_roleAnimator = transform.Find("role").GetComponent<Animator>();

        // Colliders and renderers are collected once here. Ones added later are not switched by
        // SetCollidersEnabled or SetRenderersEnabled.
        m_colliders = this.gameObject.GetComponentsInChildren<Collider>();
        m_collider = this.gameObject.GetComponent<BoxCollider>();
        m_colliderScale = m_collider.size;
        m_renderers = this.gameObject.GetComponentsInChildren<Renderer>();

        if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
        {
            m_startHeight = m_currentCannonBase.m_barrel.transform.position.y;
        }

        // Searches only direct children, and stops at the first one named Hitpoint.
        for (int i = 0, count = this.gameObject.transform.childCount; i < count; i++)
        {
            if (this.gameObject.transform.GetChild(i).gameObject.name == "Hitpoint")
            {
                m_hitpoint = this.gameObject.transform.GetChild(i).gameObject;
                break;
            }
        }

        //判断复活角色重生点
        Vector3 respawnPoint = ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetRoleRespawnPoint();
        // Vector3.back marks the absence of a respawn point. A real point is consumed, the role is
        // placed there with the rocket shown, and it goes to RocketReady 0.55 s later; otherwise
        // it loads into its cannon.
        if (respawnPoint != Vector3.back)
        {
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.SetRoleRespawnNull();
            transform.position = respawnPoint;
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYER));

            StartCoroutine(YieldRocketRespawn());
            ViewTools.setGameObjectActive(main_Rocket, true);
        }
        else
        {
            SetCurrentCannonBase(m_currentCannonBase);
            ActiveEmissionEffect(false);
        }
    }

    /// <summary>
    /// 当复活后重生的yield，设置角色火箭准备
    /// </summary>
    IEnumerator YieldRocketRespawn()
    {
        yield return new WaitForSeconds(0.55f);
        SwitchType(PlayerType.RocketReady);
    }

    /// <summary>
    /// 当前是否激活角色冲刺技能
    /// </summary>
    public bool PlayerSkillSprint()
    {
        //增加判断  game模块当前若是复活，就不能使用角色技能
        if (!ModuleManager.GetGameDataModule().isRespawn)
        {
            // Succeeds only when not respawning and the current role's special skill has ID 1 and
            // is unlocked. Success registers the sprint buff as a side effect, so calling this
            // only to test also starts the buff.
            RoleDataElement roleInfo = ModuleManager.GetRoleDataModule().GetCurrRole();

            if (roleInfo.skill_Special != null && roleInfo.skill_Special.ID == 1)
            {
                if (roleInfo.IsunLock_skillSpecial)
                {
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, BuffType.sprint);
                    return true;
                }
            }
        }
        return false;
    }

    private void Update()
    {
        // The movement and effect callbacks run only when not paused; while paused the colliders
        // flip every 0.2 s. The position event and the reflex update run every frame in both
        // cases.
        if (!isPause)
        {
            if (m_onUpdate != null) m_onUpdate();

            if (m_onEffectUpdate != null) m_onEffectUpdate();
        }
        else if (Time.time > ptime)
        {
            // If the flip happens at Time.time 5.0, the next one waits until 5.2.
            ptime = Time.time + 0.2f;
            m_colliderEnable = !m_colliderEnable;
            SetCollidersEnabled(m_colliderEnable);
        }

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshPlayerPoint, transform.position);
        reflexScriptControll.mUpdate();
       
    }

    #endregion

    /**
     * 动画播放
     * 
     * @param animationName    动画名称
     */
    private void PlayAniamtion(string animationName)
    {
        // Restarts the state from time 0 on layer 0 even when it is already playing.
        if (m_aniamtor == null) return;
        m_aniamtor.Play(animationName, 0, 0);
    }

    /// <summary>
    /// Same as PlayAniamtion, callable from other classes.
    /// </summary>
    public void DoFoucePlayAnimation(string animationName)
    {
        if (m_aniamtor == null) return;
        m_aniamtor.Play(animationName, 0, 0);
    }

    /// <summary>
    /// 开始多针教程，判断是否需要.只针对新手
    /// </summary>
    /// <returns></returns>
    IEnumerator YieldStartTutorial()
    {
        // Fills the play view's tutorial data, then starts the tutorial with a callback that sends
        // CC_REFRESH_OPLISTEN with true when it ends. The closing wait is followed by nothing.
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).SetTutorialItemData();

        TutorialManager.instance.getTutorialView().StartTutorial(delegate()
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OPLISTEN, true));
        });

        yield return new WaitForSeconds(0.1F);
    }

    /// <summary>
    /// 是否在火炮上
    /// </summary>
    /// <returns></returns>
    bool IsInCannon()
    {
        // True only when loaded into a cannon that is not BoomStaticAutoLaunch.
        return m_currentCannonBase != null && m_playerType == PlayerType.LOAD && !(m_currentCannonBase is BoomStaticAutoLaunch);
    }

    /// <summary>
    /// 逻辑开关
    /// </summary>
    /// <param name="playerType"></param>
    public void SwitchType(PlayerType playerType)
    {
        #region bool值判断

        // DEATH is final: once it is set, every later switch is ignored. A second EMISSION is
        // dropped so a launch cannot restart mid-flight; any other state, including a repeat of
        // the current one, runs its entry code again.
        if (m_playerType == PlayerType.DEATH)
        {
            return;
        }
        if (playerType == PlayerType.EMISSION && m_playerType == PlayerType.EMISSION)
        {
            return;
        }
        // The new type is stored before the entry code runs, so methods called below already see
        // it, for example the LOAD check in IsInCannon.
        m_playerType = playerType;

        if (m_aniamtor != null)
        {
            m_aniamtor.speed = m_animatorSpeed;
        }

        // check if in cannon
        bool isLoadedInCannon = m_currentCannonBase != null && m_playerType == PlayerType.LOAD && !(m_currentCannonBase is BoomStaticAutoLaunch);
        // Outside DEATH, and unless a jump is ending, the in-cannon flag is broadcast;
        // isLoadedInCannon is the IsInCannon test for the new type.
        if (playerType == PlayerType.DEATH)
        {
        }
        else
        {
            if (!isJumpSucess)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshRoleInCannon, isLoadedInCannon);
            }
        }

        #endregion 

        switch (playerType)
        {
            // LOAD seats the role in m_currentCannonBase. Effects, tweens and colliders are turned
            // off, the role is parented to the barrel, the cannon is filled and the distance is
            // set from the barrel height.
            case PlayerType.LOAD: //加载至火炮或action LOAD？
                {
                    EffectController.Builder().ActiveEffect("Effect_TakeOff", false);
                    if (this.transform.localScale != Vector3.one)
                    {
                        this.transform.localScale = Vector3.one;
                    }

                    // During a ladder climb, only a cannon with isSprintCatchRole may take the
                    // role; otherwise LOAD stops here with the new type already stored. This check
                    // reads m_currentCannonBase, so the cannon must be set whenever a climb is
                    // running.
                    if (ModuleManager.GetGameController.isLadderUping && !m_currentCannonBase.isSprintCatchRole)
                    {
                        Debug.Log("dont load");
                        return;
                    }

                    // The tutorial starts when the count of cannons reached equals the tutorial
                    // item's goCannonIndex for this level and the tutorial view exists.
                    if (TutorialManager.instance.startTutorialByLevel(ModuleManager.GetLevelDataModule().curLvl_Index, TutorialManager.ViewType.PlayViewModule)
                        && TutorialManager.instance.GetTutorialItem.goCannonIndex == ModuleManager.GetGameController.ArriveCannon && TutorialManager.instance.getTutorialView() != null)
                    {
                        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OPLISTEN, false));
                        ZCoroutineController.CoroutineInit(ZCoroutineType.Tutorial, YieldStartTutorial());
                    }

                    isReflecting = false;
                    currObsReflex = null;
                    //move out of ladderCannon pathType
                    ModuleManager.GetGameController.isLadderUping = false;

                    TweenScale mScale = GetComponent<TweenScale>();
                    mScale.enabled = false;
                    mScale.ResetToBeginning(false);

                    TweenRotation mRotation = GetComponent<TweenRotation>();
                    mRotation.enabled = false;
                    mRotation.ResetToBeginning(false);

                    EffectController.Builder().ActiveEffect("Effect_Jet03", false);

                    SetCollidersEnabled(false);

                    // The collider widened for a combo sprint is shrunk back now, but the spring
                    // flag is cleared two frames later.
                    if (ModuleManager.GetGameDataModule().IsSpring)
                    {
                        KAsync.Start().WaitForFrames(2).Then(() =>
                        {
                            ModuleManager.GetGameDataModule().SetIsSpring(false);
                        });
                        SetCollidersLarger(false);
                    }

                    if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
                    {
                        // The role sits 0.7 units along the barrel's local up and becomes its
                        // child, so it turns with the barrel.
                        transform.position = m_currentCannonBase.m_barrel.transform.TransformPoint(new Vector3(0, 0.7f, 0));
                        transform.rotation = m_currentCannonBase.m_barrel.transform.rotation;
                        transform.parent = m_currentCannonBase.m_barrel.transform;
                    }
                    m_onUpdate = null;

                    if (m_currentCannonBase)
                    {
                        //如果是静止炮台，背后有按压蓄力的动作
                        if (m_currentCannonBase is BoomStaticAutoLaunch)
                        {
                            // The charge starts only once per static cannon. WaitForSeconds counts
                            // scaled time, so at time scale 0.5 the 0.2 s in WaitStill lasts about
                            // 0.4 real seconds before time and camera go back.
                            if (!m_isStill)
                            {
                                m_isStill = true;
                                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERASIZETYPE, CameraSizeType.ENLARGE));
                                PlayAniamtion("xuli");
                                Time.timeScale = 0.5f;
                                StartCoroutine(WaitStill());
                                m_currentCannonBase.SetStorageCapacity(true);
                            }
                        }
                        else
                        {
                            // The element index is passed through SceneController.AdjustMapIndex
                            // before it is stored.
                            m_currentCannonID = m_currentCannonBase.m_index;
                            m_currentElementIndex = m_currentCannonBase.transform.GetComponentInParent<MapElement>().m_Index;
                            m_currentElementIndex = SceneController.instance.AdjustMapIndex(m_currentElementIndex);
                            m_currentCannonBase.SetStorageCapacity(false);
                            PlayAniamtion("load");
                            m_isStill = false;
                        }
                        if (m_currentCannonBase != null) m_currentCannonBase.SwitchBoomType(BoomType.FULL_TYPE);
                        if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
                        {
                            // Assigned outright, not compared. For example, barrel y 40, start 10
                            // and saved 100 give 130.
                            m_gameDataModule.Distance = m_currentCannonBase.m_barrel.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
                        }
                    }
                    ActiveEmissionEffect(false);

                    // Hides the trail 0.3 s later, but only if the role is still loaded; EMISSION
                    // removes this coroutine.
                    ZCoroutineController.CoroutineInit(ZCoroutineType.DisableTrail, YieldDisableTrail());
                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OPLISTEN, true));

                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKCANNON));

                    // Ends a jump: resets the jump cannon, restores the shield loop that
                    // DoJumpEmission scaled to zero, resumes cannons, cancels the JumpCannon1 buff
                    // and sends the in-cannon flag that was skipped above.
                    if (isJumpSucess)
                    {
                        if (m_jumpCannonBase) m_jumpCannonBase.JumpReset();
                        m_jumpCannonBase = null;


                        if (effect_Shield_Loop != null)
                        {
                            effect_Shield_Loop.localScale = Vector3.one;
                        }
                        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PauseCannon, false);
                        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon1);
                        isJumpSucess = false;
                        m_roleAnimator.Play("idle");
                        isJumping = false;
                        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshRoleInCannon, IsInCannon());
                    }

                    // Stays true for ten more frames so IsCanEmission still refuses a launch right
                    // after landing.
                    if (isLevelSprint)
                    {

                        KAsync.Start().WaitForFrames(10).Then(() =>
                        {
                            isLevelSprint = false;
                        });

                    }
                    if (currentReflex != null)
                    {
                        currentReflex = null;
                    }
                    reflexScriptControll.ClearReflexInfo();

                    break;
                }
            // Launch: the role is placed at the barrel mouth and unparented, colliders and trail
            // go on, the cannon switches to LAUNCH_TYPE and OnUpdateEmission takes over movement.
            case PlayerType.EMISSION:
                {

                    EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshRoleInCannon, false);
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshPropsIcon, true);

                    // A pending jump ends and the role child is shown again.
                    if (isJumping)
                    {
                        m_roleAnimator.gameObject.SetActive(true);
                        isJumping = false;
                    }


                    isReflecting = false;

                    // Start point that drawLaser reads and then advances.
                    emissionPosition = this.transform.position;

                    EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PlayerEMISSION, null);


                    // Removing the trail coroutine keeps a pending YieldDisableTrail from acting
                    // after the launch.
                    ZCoroutineController.RemoveCoroutine(ZCoroutineType.DisableTrail);
                    ViewTools.setGameObjectActive(main_trail,true);

                    SetCollidersEnabled(true);

                    if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
                    {
                        transform.position = m_currentCannonBase.m_barrel.transform.TransformPoint(new Vector3(0, 0.7f, 0));
                        transform.rotation = m_currentCannonBase.m_barrel.transform.rotation;
                    }

                    // Unparented after placement, so the flight happens in world space.
                    this.transform.parent = null;

                    if (m_currentCannonBase is BoomStaticAutoLaunch)
                    {
                        PlayAniamtion("xulifashe");
                    }
                    else
                    {
                        PlayAniamtion("emission");
                    }
                    ActiveEmissionEffect(true);

                    if (m_currentCannonBase)
                    {
                        m_currentCannonBase.SwitchBoomType(BoomType.LAUNCH_TYPE);
                    }

                    // 发射离开火炮，允许左右调列
                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OPLISTEN, false));

                    m_onUpdate = OnUpdateEmission;

                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYER));
                }
                break;
            case PlayerType.CombosReach:
                {
                    DoCombosReach();
                    break;
                }
            case PlayerType.EMISSIONSmall:
                {
                    // The trail goes off and OnUpdateSmallEmission shrinks the role as it rises.
                    ViewTools.setGameObjectActive(main_trail, false);


                    m_onUpdate = OnUpdateSmallEmission;
                    break;
                }
            case PlayerType.CombosReady:
                {
                    // Clears the cannon, flags the sprint and runs YieldCombosReady, which ends by
                    // requesting CombosReach through the e_StatePlayer event.
                    if (m_currentCannonBase != null) m_currentCannonBase.clear();
                    isReflecting = false;
                    isLevelSprint = true;
                    StartCoroutine(YieldCombosReady());
                    break;
                }

            case PlayerType.CombosClose:
                {
                    DoCombosClose();
                    break;
                }
            case PlayerType.CombosChest:
                {
                    DoCombosChest();
                    break;
                }
            case PlayerType.DEATH:
                {
                    OnRoleDeath(PlayerType.DEATH);
                    break;
                }
            case PlayerType.JumpEmission:
                {
                    DoJumpEmission();
                    break;
                }
            case PlayerType.Jump3Emission:
                //进行3的效果
                {
                    DoJump3Emission();
                    break;
                }
            case PlayerType.ReadyReflex:
                //准备播放反弹效果
                {
                    SetArriveReflex();
                    break;
                }
            case PlayerType.RocketReady:
                {
                    OnRocketReady();
                    break;
                }
            case PlayerType.RocketStay:
                {
                    OnRocketStay();
                    break;
                }
            case PlayerType.RocketExit:
                {
                    OnRocketExit();
                    break;
                }
            default:
                break;
        }
    }

    public bool IsCanEmission()
    {
        // A launch is refused during a jump, while a sprint buff runs, or during the ten frames of
        // isLevelSprint after a sprint.
        return !isJumping && (BuffController.instance == null || !BuffController.instance.IsRunningBuff_Sprint()) && !isLevelSprint;

    }


    /// <summary>
    /// Jumps to the cannon after the current one, so m_currentCannonBase must be set and
    /// GetNextCannon must return a cannon. The current cannon is kept in m_jumpCannonBase for the
    /// reset in LOAD, other cannons are paused, and the shield loop is hidden by scaling it to
    /// zero.
    /// </summary>
    void DoJumpEmission()
    {
        isJumping = true;

        m_NextCannonBase = m_currentCannonBase.GetNextCannon();
        m_NextCannonTransform = m_NextCannonBase.m_barrel != null ? m_NextCannonBase.m_barrel.transform : m_NextCannonBase.transform;

        isJumped = false;
        isReflecting = false;

        emissionPosition = this.transform.position;

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PlayerEMISSION, null);

        ZCoroutineController.RemoveCoroutine(ZCoroutineType.DisableTrail);

        // Depending on the game speed this hides the Trail child or stops the slow trail; no trail
        // is shown during a jump.
        SetTrail(false);

        ActiveEmissionEffect(false);

        SetCollidersEnabled(true);

        if (m_currentCannonBase != null && m_currentCannonBase.m_barrel != null)
        {
            transform.position = m_currentCannonBase.m_barrel.transform.TransformPoint(new Vector3(0, 0.7f, 0));
            transform.rotation = m_currentCannonBase.m_barrel.transform.rotation;
        }

        this.transform.parent = null;

        //RoleUp Jump
        m_roleAnimator.Play("jumpStart");

        PlayAniamtion("emission");

        m_jumpCannonBase = m_currentCannonBase;

        // 发射离开火炮，允许左右调列
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OPLISTEN, false));

        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYER));

        m_onUpdate = OnUpdateJumpEmission;

        // Set last. From here until LOAD, SwitchType skips its own in-cannon broadcast.
        isJumpSucess = true;

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PauseCannon, true);

        if (effect_Shield_Loop != null)
        {
            effect_Shield_Loop.localScale = Vector3.zero;
        }
    }
    /// <summary>
    /// 当前是否能使用道具3
    /// </summary>
    /// <param name="PType"></param>
    /// <returns></returns>
    public bool IsCanUseProp(PropsDataModule.PropType PType)
    {
        // Only JumpCannon3 can be refused, and only after DoJump3Emission has set isCanJumpNext;
        // every other prop is allowed.
        if (PType == PropsDataModule.PropType.JumpCannon3)
        {
            return !isCanJumpNext;
        }
        return true;
    }

    void DoJump3Emission()
    {
        // Marks the next-jump prop as in use, reports JumpCannon3 as on, and starts the OnJump3
        // coroutine by name.
        isCanJumpNext = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PropState, new KeyValuePair<BuffType, bool>(BuffType.JumpCannon3, true));
        StartCoroutine("OnJump3");
    }




    /// <summary>
    /// Moves 10 units per smoothed second toward the next barrel, with both points forced to z = -2
    /// and the role's up pointing at the target. jumpEnd plays once the gap falls below 1.5 units,
    /// about 0.15 s before arrival at that speed.
    /// </summary>
    private void OnUpdateJumpEmission()
    {
        Vector3 roleVector = new Vector3(transform.position.x, transform.position.y, -2f);
        Vector3 nextVector = new Vector3(m_NextCannonTransform.transform.position.x, m_NextCannonTransform.transform.position.y, -2f);

        transform.position = Vector3.MoveTowards(roleVector, nextVector, Time.smoothDeltaTime * 10f);
        transform.up = nextVector - roleVector;

        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance)
        {
            m_gameDataModule.Distance = m_distance;
        }

        if (!isJumped && Vector3.Distance(roleVector, nextVector) < 1.5f)
        {
            //播放roleAnimation
            m_roleAnimator.Play("jumpEnd");

            isJumped = true;
        }
    }

    IEnumerator YieldDisableTrail()
    {
        yield return new WaitForSeconds(0.3f);
        // Acts only if the role is still loaded; a launch within the 0.3 s keeps its trail.
        if (m_playerType == PlayerType.LOAD)
        {
            ViewTools.setGameObjectActive(main_trail, false);
        }
    }

    /**
     * 大关闭触发事件
     * 
     */
    void DoCombosReach()
    {
        // Starts the sprint climb: normal time scale, spring flag on, collider 100 units wide,
        // rotation cleared and parent removed. combos_speed starts at 25 and is raised to 30 after
        // 0.65 s, and OnUpdateCombos moves the role.
        EffectController.Builder().ActiveEffect("Effect_Role",false);
        Time.timeScale = 1f;
        ModuleManager.GetGameDataModule().SetIsSpring(true);
        SetCollidersLarger(true);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERASIZETYPE, CameraSizeType.NARROW_Player));
        SetCollidersEnabled(true);
        PlayAniamtion("emission");

        this.transform.rotation = Quaternion.Euler(Vector3.zero);
        this.transform.parent = null;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshCombosReach, true);
        combos_speed = 25f;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshGoldRain, null);
        ballMoveVector = Vector3.zero;
        m_onUpdate = OnUpdateCombos;

        KEngine.KAsync.Start().WaitForSeconds(0.65f).Then(() =>
        {
            combos_speed = 30f;
        });
    }

    /**
     * 大胸触发事件
     * 
     */
    void DoCombosChest()
    {
        // Timeline: OnUpdateCombosChest starts after 0.3 s; at 2 s the jet effect stops and the
        // outfly sound plays; at 4 s the role jumps to the lowest cannon found by SceneController
        // and the camera switches to ChestFollow. The LOOKPLAYERSlow camera event goes out at
        // once.
        EffectController.Builder().ActiveEffect("Effect_TakeOff", true, transform.TransformPoint(0, 0, -1), Quaternion.identity);

        //添加延迟决解 rotation双向报错uprate
        KEngine.KAsync.Start().WaitForSeconds(0.3f).Then(() =>
        {
            m_onUpdate = OnUpdateCombosChest;
        });

        Vector3 _cannonPos = Vector3.zero;
        KEngine.KAsync.Start().WaitForSeconds(2f).Then(() =>
        {
            EffectController.Builder().ActiveEffect("Effect_Jet03", false);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshCombosReach, false);
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/outfly", 2.0f);
        });

        KEngine.KAsync.Start().WaitForSeconds(4f).Then(() =>
        {
            _cannonPos = SceneController.instance.FindBottomCannon().transform.position;
            this.transform.position = _cannonPos;
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.ChestFollow));
            EffectController.Builder().ActiveEffect("Effect_TakeOff", false);
        });

        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYERSlow));
    }

    /**
     * 大关闭触发事件
     * 
     */
    void DoCombosClose()
    {
        // Hands the close to the scene controller at once; the jet effect is turned off 1.5 s
        // later.
        KAsync.Start().WaitForSeconds(1.5f).Then(() =>
        {
            EffectController.Builder().ActiveEffect("Effect_Jet03", false);
        });

        GetGameState.GetGameController.GetSceneController.OnCloseSprint();
    }

    IEnumerator YieldCombosReady()
    {

        // Movement stops while the burst effects play on the role.
        EffectController.Builder().ActiveEffect("Effect_StarsBoom", true, transform.TransformPoint(0, -2, -1), transform.rotation, transform);

        ViewTools.setGameObjectActive(main_trail, false);
        m_onUpdate = null;
        EffectController.Builder().ActiveEffect("Effect_dapao_white", true, transform.TransformPoint(0, 0, -1), transform.rotation, transform);

        yield return new WaitForSeconds(0.1f);

        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERASIZETYPE, CameraSizeType.ENLARGE_Player));
        Time.timeScale = 0.5f;


        // WaitForSeconds uses scaled time, so after the time scale drops to 0.5 this 0.4 s wait
        // lasts about 0.8 real seconds.
        yield return new WaitForSeconds(0.4f);

        //解决大关闭进入球体 不看角色显示
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYER));
        }

        EffectController.Builder().ActiveEffect("Effect_dapao_white", false);

        EffectController.Builder().ActiveEffect("Effect_Jet03", true, transform.TransformPoint(0, 0, -1), transform.rotation, transform);
        EffectController.Builder().ActiveEffect("Effect_TakeOff", true, transform.TransformPoint(0, 0, -1), Quaternion.identity);
        // CombosReach is requested through an event rather than by calling SwitchType directly.
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.CombosReach));
    }

    /// <summary>
    /// Ends the half-speed charge of a static cannon and narrows the camera again.
    /// </summary>
    IEnumerator WaitStill()
    {
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 1;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERASIZETYPE, CameraSizeType.NARROW));
    }

    public void CrashDeath(OverType _otype)
    {
        // Only Normal endings apply physics: the first Rigidbody under the role starts falling
        // under gravity.
        if (_otype == OverType.Normal)
        {
            Rigidbody body = this.gameObject.GetComponentInChildren<Rigidbody>();
            body.useGravity = true;
            body.constraints = RigidbodyConstraints.None;
            body.constraints |= RigidbodyConstraints.FreezePositionZ;
            body.constraints |= RigidbodyConstraints.FreezeRotationX;
            body.constraints |= RigidbodyConstraints.FreezeRotationY;
        }
    }

    /// <summary>
    /// Changes only the main animator's speed; the next SwitchType or unpause restores
    /// m_animatorSpeed.
    /// </summary>
    public void OnBomb(float speed)
    {
        if (m_aniamtor == null)
            return;
        m_aniamtor.speed = speed;
    }



    /// <summary>
    /// Setting the cannon always reports the level arrival first and then loads the role into it.
    /// </summary>
    public void SetCurrentCannonBase(ZSBoomAbstract cannonBase)
    {
        m_currentCannonBase = cannonBase;
        ArriveLevel();
        SwitchType(PlayerType.LOAD);
    }

    public ZSBoomAbstract GetCurrentCannonBase()
    {
        return m_currentCannonBase;
    }

    /// <summary>
    /// Switches Effect_Role at the Hitpoint child, parented to the role.
    /// </summary>
    public void ActiveEmissionEffect(bool active, bool isMax = false)
    {
        if (isMax)
        {
            EffectController.Builder().ActiveEffect("Effect_Role", active, m_hitpoint.transform.position, transform.rotation, transform);
        }
        else
        {

            EffectController.Builder().ActiveEffect("Effect_Role", active, m_hitpoint.transform.position, transform.rotation, transform);
        }

        if (!active)
        {
            EffectController.Builder().ActiveEffect("Effect_Role", active, m_hitpoint.transform.position, transform.rotation, transform);
        }
    }

    /**
     * 设置碰撞器是否可用状态
     * 
     */
    public void SetCollidersEnabled(bool enabled)
    {

        // Covers every collider collected in Start, including the role's own BoxCollider.
        for (int i = 0; i < m_colliders.Length; i++)
        {
            m_colliders[i].enabled = enabled;
        }
    }

    /**
     * 设置碰撞器是否放大
     * 
     */
    public void SetCollidersLarger(bool mLarger)
    {
        // Widening sets only x to 100 and keeps the saved y and z; turning it off restores the
        // whole saved size.
        if (mLarger)
        {
            m_collider.size = new Vector3(100, m_colliderScale.y, m_colliderScale.z);
        }
        else
        {
            m_collider.size = m_colliderScale;
        }

    }

    /**
     * 监听简化处理
     * 
     */
    private void OnListenEnter(Collision collision)
    {
        // Passes the collision to the other object's BoomOnTriggerController if it has one; the
        // role does not react by itself.
        var _trigger = collision.gameObject.GetComponent<BoomOnTriggerController>();
        if (_trigger) _trigger.EventDistribute(collision);
    }

    private void m_onTrightEnter(Collider collider)
    {
        // Same forwarding for trigger contacts.
        var _trigger = collider.gameObject.GetComponent<BoomOnTriggerController>();
        if (_trigger) _trigger.EventDistribute(collider);
    }

    /**
     * 设置渲染器是否可见状态
     * 
     */
    public void SetRenderersEnabled(bool enabled)
    {
        // Covers every renderer collected in Start.
        for (int i = 0; i < m_renderers.Length; i++)
        {
            m_renderers[i].enabled = enabled;
        }
    }

    /// <summary>
    /// Climbs straight up in world space, whatever the role's rotation, each step m_emissionSpeed
    /// times CommonTools.GetDeltaTime_Adjust capped by GetLeftDis, and raises the best distance.
    /// </summary>
    private void OnUpdateEmission()
    {
        reflexScriptControll.SetReflexObj(null);
        float _speed = m_emissionSpeed * CommonTools.GetDeltaTime_Adjust();
        if (_speed > reflexScriptControll.GetLeftDis())
        {
            _speed = reflexScriptControll.GetLeftDis();
        }
        this.transform.Translate(0, _speed, 0, Space.World);

        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance) m_gameDataModule.Distance = m_distance;
    }

    private void OnUpdateSmallEmission()
    {
        // Rises 15 units per second while each scale axis shrinks 10 per second; the scale is
        // clamped at zero, so a unit-scale role vanishes in 0.1 s.
        this.transform.Translate(0, 15 * Time.deltaTime, 0, Space.World);
        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance) m_gameDataModule.Distance = m_distance;

        this.transform.localScale -= new Vector3(10, 10, 10) * Time.deltaTime;
        if (this.transform.localScale.y < 0)
        {
            this.transform.localScale = Vector3.zero;
        }
    }

    /**
     * 判断过程加力
     * 
     * **/
    private void OnUpdateCombos()
    {
        // Starting from 30, combos_speed drops 5 per second and reaches the floor of 20 after 2 s.
        combos_speed -= 5 * Time.deltaTime;

        if (combos_speed < 20f)
        {
            combos_speed = 20f;
        }

        this.transform.localEulerAngles = Vector3.up;

        float _speed = combos_speed * Time.deltaTime;

        // Each frame's step is capped at 1 unit, so long frames cannot jump the role far.
        if (_speed > 1f)
        {
            _speed = 1f;
        }

        this.transform.Translate(0, _speed, 0, Space.World);


        // Lerp by Time.deltaTime covers a fraction of the gap each frame, about 1.7 percent at 60
        // fps, so the role drifts toward x = 0 without snapping.
        this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(0, this.transform.position.y, this.transform.position.z), Time.deltaTime);
        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance) m_gameDataModule.Distance = m_distance;

        // Camera events are sent again only when the camera is not already in the wanted mode, so
        // they go out once rather than every frame.
        if (ModuleManager.GetGameController.GetCameraController.m_cameraSizeType != CameraSizeType.NARROW_Player)
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERASIZETYPE, CameraSizeType.NARROW_Player));
        }

        if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            if (ModuleManager.GetGameController.GetCameraController.m_cameraType != CameraType.LOOKPLAYER)
            {
                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYER));
            }
        }

    }

    /**
    * 大胸加力
    * 
    * **/
    private void OnUpdateCombosChest()
    {
        // Unlike the other climbs, this moves along the role's own up axis, at 10 units per
        // second.
        this.transform.localEulerAngles = Vector3.up;
        this.transform.Translate(0, 10 * Time.deltaTime, 0, Space.Self);

        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance) m_gameDataModule.Distance = m_distance;
    }

    private void OnUpdateCloseCombos()
    {
        // Spins 500 degrees per second about z.
        this.transform.Rotate(Vector3.forward * Time.deltaTime * 500);
    }

    Vector3 Pos_CloseCombos_Move;


    private void OnUpdateCloseCombos_Move()
    {
        // Moves 5 units per second toward Pos_CloseCombos_Move while spinning like
        // OnUpdateCloseCombos.
        this.transform.position = Vector3.MoveTowards(this.transform.position, Pos_CloseCombos_Move, 5 * Time.deltaTime);
        this.transform.Rotate(Vector3.forward * Time.deltaTime * 500);
    }

    private void SetTrail(bool isActive)
    {
        // At normal speed the Trail child is used. Otherwise a pooled Effect_canying particle
        // trail is spawned on the role, stopped and detached when switched off, and the Trail
        // child stays hidden.
        if (ViewTools.IsNormalSpeed())
        {
            ViewTools.setGameObjectActive(main_trail, isActive);
            if (slow_trail != null) slow_trail.Stop();
        }
        else
        {

            if (isActive)
            {
                slow_trail = PoolManager.instance.poolEffect.DoSpawnNew(CommonDefine.Effect_canying, transform, 3f).GetComponentInChildren<ParticleSystem>();
                slow_trail.Play();
            }
            else if (slow_trail != null)
            {
                slow_trail.Stop();
                // Detaching the spawned effect leaves the stopped particles in place instead of
                // following the role.
                slow_trail.transform.parent.parent = null;
            }
            ViewTools.setGameObjectActive(main_trail, false);

        }

    }

    /// <summary>
    /// 刷新角色位置，防止在火箭准备和停止阶段出界
    /// </summary>
    int lastDirection = 0;

    /// <summary>
    /// Pooled Effect_TailFlame spawned by OnRocketReady and despawned when the rocket exit reaches
    /// zero speed.
    /// </summary>
    public Transform Effect_weiyan;

    /// <summary>
    /// Rocket climb speed: 5 at ready, rising 8 per second to 10, held at 10 in RocketStay, and
    /// falling 15 per second to 0 on exit.
    /// </summary>
    private float rocketSpeed;

    /// <summary>
    /// Effect_Boom spawned at the end of the rocket exit and despawned 1 s later by YildGoInCannon.
    /// </summary>
    private Transform Effect_baozha;

    /// <summary>
    /// Cannon that OnUpdateRoleGoCannon flies to after the rocket exit.
    /// </summary>
    private ZSBoomAbstract cannon;

    public void RefreshRolePosition(object mData)
    {
        // Steering works only in RocketReady or RocketStay. mData must be an object array holding
        // a Vector3, whose x sign gives the direction, and a float step. lastDirection remembers
        // the last direction: 1 for right, -1 for left, 0 before any input.
        if (m_playerType == PlayerType.RocketStay || m_playerType == PlayerType.RocketReady)
        {
            object[] mArray = (object[])mData;
            Vector3 direction = (Vector3)mArray[0];
            float speed = (float)mArray[1];

            if (direction.x > 0)
            {
                // Reversing direction zeroes this step and GameHandlerEvent.rocketSliderSpeed, so
                // a change of side starts from rest.
                if (lastDirection == -1)
                {
                    speed = 0;
                    GameHandlerEvent.rocketSliderSpeed = 0;
                }

                // The move is made only if the shifted point stays inside 0.15 to 0.85 of the main
                // camera's viewport width. If the point maps to 0.86 the role stays put; at 0.84
                // it moves.
                Vector3 viewportPoint = Camera.main.WorldToViewportPoint(new Vector3(transform.position.x + speed, transform.position.y, transform.position.z));
                if (viewportPoint.x < 0.85f)
                {
                    transform.Translate(speed, 0, 0, Space.Self);
                }

                lastDirection = 1;
            }
            else if (direction.x < 0)
            {
                if (lastDirection == 1)
                {
                    speed = 0;
                    GameHandlerEvent.rocketSliderSpeed = 0;
                }

                Vector3 viewportPoint = Camera.main.WorldToViewportPoint(new Vector3(transform.position.x - speed, transform.position.y, transform.position.z));
                if (viewportPoint.x > 0.15f)
                {
                    transform.Translate(-speed, 0, 0, Space.Self);
                }

                lastDirection = -1;
            }
        }
    }

    /// <summary>
    /// 当火炮引导加载并且锁定时开启火箭准备
    /// </summary>
    private void OnRocketReady()
    {
        // Turns on the rocket and tail flame and plays load. After 0.3 s, YieldRocketReady sets
        // isRocketStay, sends CC_REFRESH_OPLISTEN with true and hands movement to OnUpdateRocketReady at
        // speed 5.
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LookRocketReady));
        m_onUpdate = null;
        PlayAniamtion("load");
        ViewTools.setGameObjectActive(main_trail, false);
        ViewTools.setGameObjectActive(main_Rocket, true);
        Effect_weiyan = PoolManager.instance.poolEffect.Spwan("Effect_TailFlame", transform, new Vector3(0f, 0.2f, 0f), Quaternion.identity, CommonDefine.ResourcesPath_Effect);
        StartCoroutine(YieldRocketReady());
    }

    IEnumerator YieldRocketReady()
    {
        rocketSpeed = 5f;
        yield return new WaitForSeconds(0.3f);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OPLISTEN, true));
        GameHandlerEvent.isRocketStay = true;
        m_onUpdate = OnUpdateRocketReady;
       
    }

    /// <summary>
    /// 火箭停留
    /// </summary>
    private void OnRocketStay()
    {
        // Holds the climb at 10 until something outside this class requests RocketExit.
        GameHandlerEvent.isRocketStay = true;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LookRocketStay));
        rocketSpeed = 10f;
        m_onUpdate = OnUpdateRocketStay;
     
    }

    /// <summary>
    /// 控制火箭退出
    /// </summary>
    private void OnRocketExit()
    {
        // Clears the rocket flag and lets OnUpdateRocketExit slow the climb to a stop.
        GameHandlerEvent.isRocketStay = false;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LookRocketExit));
        m_onUpdate = OnUpdateRocketExit;
    }

    private void OnUpdateRocketReady()
    {
        // From 5 at 8 per second the speed reaches 10 after 0.625 s. The clamp makes it exactly
        // 10, which the equality test below needs to move on to RocketStay.
        rocketSpeed += 8f * Time.deltaTime;
        if (rocketSpeed > 10f)
        {
            rocketSpeed = 10f;
        }
        this.transform.localEulerAngles = Vector3.up;

        float _speed = rocketSpeed * Time.deltaTime;

        // Each frame's step is capped at 1 unit.
        if (_speed > 1f) _speed = 1f;

        this.transform.Translate(0, _speed, 0, Space.World);

        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance) m_gameDataModule.Distance = m_distance;

        if(rocketSpeed== 10f)
        {
            SwitchType(PlayerType.RocketStay);
        }

    }

    private void OnUpdateRocketStay()
    {
        // Constant climb at rocketSpeed; only RocketExit ends it.
        this.transform.localEulerAngles = Vector3.up;

        float _speed = rocketSpeed * Time.deltaTime;

        this.transform.Translate(0, _speed, 0, Space.World);
        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance) m_gameDataModule.Distance = m_distance;
    }

    private void OnUpdateRocketExit()
    {
        // From 10 at 15 per second the speed reaches 0 after about 0.67 s. Clamping to exactly 0
        // makes the equality test fire, and replacing m_onUpdate keeps it from firing a second
        // time.
        rocketSpeed -= 15f * Time.deltaTime;
        if (rocketSpeed < 0f)
        {
            rocketSpeed = 0f;
        }
        this.transform.localEulerAngles = Vector3.up;

        float _speed = rocketSpeed * Time.deltaTime;
        this.transform.Translate(0, _speed, 0, Space.World);
        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance) m_gameDataModule.Distance = m_distance;

        if(rocketSpeed==0f)
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYER));
            // The next cannon comes from the current cannon, or from the controller by the role's
            // position when no cannon is held.
            if (m_currentCannonBase == null)
            {
              cannon = ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetNextCannonByPlayPos();
            }
            else
            {
                cannon = m_currentCannonBase.GetNextCannon();
            }

            PlayAniamtion("emission");
            ViewTools.setGameObjectActive(main_trail, true);
           
            m_onUpdate = OnUpdateRoleGoCannon;

            Effect_baozha = PoolManager.instance.poolEffect.DoSpawn("Effect_Boom", transform);

            ViewTools.setGameObjectActive(main_Rocket, false);
            PoolManager.instance.poolEffect.DoDeSpawn(Effect_weiyan);
            StartCoroutine(YildGoInCannon());

        }
    }

    private void OnUpdateRoleGoCannon()
    {
        // Moves toward x = 0 at the target cannon's height, keeping z. The role loads once the
        // cannon is at most 0.5 units above it: with the cannon at y 50 and the role at 49.6, the
        // gap is 0.4 and loading happens. CC_REFRESH_CURRENTCANNON then receives the cannon.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0.0f, cannon.transform.position.y, transform.position.z), m_emissionSpeed * CommonTools.GetDeltaTime_Adjust());
        if (cannon.transform.position.y - transform.position.y<=0.5f)
        {

            m_onUpdate = null;
            SetCurrentCannonBase(cannon);

            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CURRENTCANNON, cannon));
        }
        
    }

    IEnumerator YildGoInCannon()
    {
        // One second after the exit burst, the explosion effect returns to the pool and the rocket
        // stays hidden.
        yield return new WaitForSeconds(1f);
        PoolManager.instance.poolEffect.DoDeSpawn(Effect_baozha);
        ViewTools.setGameObjectActive(main_Rocket, false);
    }

    public void DestroyLocal()
    {

        // Removes every listener added by RegisterEvent before destroying the object; Building
        // relies on this when replacing a role.
        transform.parent = null;
        CancellationEvent();
        Destroy(this.gameObject);
    }

    public Vector3 GetMyPosition()
    {
        // While loaded, returns the cannon's position rather than the role's, which sits 0.7 units
        // up the barrel.
        if (m_playerType == PlayerType.LOAD && m_currentCannonBase != null)
        {
            return m_currentCannonBase.transform.position;
        }
        else
        {
            return transform.position;
        }
    }

    /// <summary>
    /// Transform of the MapElement last reported by ArriveLevel; a new report is sent only when
    /// this changes.
    /// </summary>
    public Transform currLevel;
    /// <summary>
    /// 每到一个新关卡
    /// </summary>
    public void ArriveLevel()
    {

        // Reports entering a new map element once. The cannon's parent MapElement is compared with
        // currLevel; when it differs, its name replaces XXX in the Level_XXX_Arrive id sent by
        // SendMessageByID.
        if (m_currentCannonBase != null)
        {
            MapElement currElement = m_currentCannonBase.transform.GetComponentInParent<MapElement>();
            if (currElement != null && currElement.transform != currLevel)
            {
                currLevel = currElement.transform;
                UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Arrive.Replace("XXX", currLevel.name));

            }
        }
    }


    /// <summary>
    /// Reflector last handled by DoReflect; the same one again is ignored, and LOAD clears it.
    /// </summary>
    ObstacleReflex currObsReflex;

    private Vector3 ReflexNormol;

    /// <summary>
    /// A horizontal reflector negates the z angle; any other type mirrors it to 180 minus z. A role
    /// tilted to z 30 leaves a horizontal one at -30, read back as 330, and a vertical one at 150.
    /// </summary>
    public void DoReflect(ObstacleReflex mObs)
    {
        //碰到相同的反射器回忽略请求;
        if (currObsReflex != mObs)
        {
            isReflecting = true;
            currObsReflex = mObs;
            if (currObsReflex.refType == ReflexType.h)
            {
                e_OnBoundary_H(null);
            }
            else
            {
                e_OnBoundary_V(null);
            }
        }

    }


    void OnUpdateReflect()
    {
    }

    /// <summary>
    /// 射线光效
    /// </summary>
    Vector3 drawLaser(Vector3 startPoint)
    {
        // Casts up to 1000 units along the role's local right against the given layer mask. A hit
        // spawns Effect_StarsLevel2 at the previous emissionPosition, moves emissionPosition to
        // the hit point and returns the hit-to-start direction reflected about the surface normal.
        // Without a hit it returns the local right unchanged.
        Vector3 direction;
        RaycastHit hit;
        direction = this.transform.TransformDirection(Vector3.right);

        if (Physics.Raycast(startPoint, direction, out hit, 1000, 512))
        {
            Transform lineEffect = PoolManager.instance.poolEffect.DoSpawnNew(CommonDefine.Effect_Star_level2, null, 0);
            direction = Vector3.Reflect((startPoint - hit.point).normalized, hit.normal);
            lineEffect.position = emissionPosition;
            Debug.Log(hit.point + " == " + hit.transform + " == " + startPoint);
            emissionPosition = hit.point;
        }

        return direction;
    }
    /// <summary>
    /// Set to the role's position on every launch and jump; drawLaser advances it to each hit
    /// point.
    /// </summary>
    Vector3 emissionPosition;

    private void e_OnBoundary_H(object mValue)
    {
        Vector3 temp = Camera.main.transform.position - transform.position;
        // Negates the z angle; together with e_OnBoundary_V, this is also how DoReflect turns the
        // role.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, -1 * transform.localEulerAngles.z);

    }

    private void e_OnBoundary_V(object mValue)
    {
        // Mirrors the z angle about 90 degrees, so z 30 becomes 150.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 180 - transform.localEulerAngles.z);

    }

    private void OnDestroy()
    {
        // Turns Effect_Role off if the role is destroyed while shrinking, and detaches the
        // Effect_StarsBoom effect so it is not destroyed with the role. Listeners are not removed
        // here; only DestroyLocal does that.
        if (m_playerType == PlayerType.EMISSIONSmall) EffectController.Builder().ActiveEffect("Effect_Role", false, m_hitpoint.transform.position, transform.rotation, transform);

        //效果分离
        GameObject _go = EffectController.Builder().ActiveEffect("Effect_StarsBoom", false);

        if (_go != null)
        {
            _go.transform.parent = null;
        }
    }

    //计算死亡距离
    float deathPostion_y;
    /// <summary>
    /// 等10s之后给远程Dis计算
    /// </summary>
    public float PlayerDistance()
    {

        // Death height divided by SceneController.levelMeters, rounded to two decimals: a death at
        // y 257 with 100 per level gives 2.57.
        return (float)System.Math.Round((deathPostion_y / SceneController.instance.levelMeters), 2);
    }

    public float PlayerCurrDistance()
    {
        // Same calculation with the live height instead of the death height.
        return (float)System.Math.Round((this.transform.position.y / SceneController.instance.levelMeters), 2);
    }

    public void SetCurrentReflex(ObstacleReflex reflex, Transform transDir)
    {
        // A new reflector stops movement, moves the previous one to lastReflex, plays the
        // reflector, points the role along transDir.up and switches to ReadyReflex. A repeat call
        // for the same reflector does nothing.
        if (currentReflex != reflex)
        {
            m_onUpdate = null;
            isReflecting = true;
            if (currentReflex != null)
            {
                lastReflex = currentReflex;
            }
            currentReflex = reflex;
            currentReflex.PlayReflex();
            reflexScriptControll.ClearReflexInfo();
            transform.up = transDir.up;
            reflexScriptControll.SetReflexObj(null);
            SwitchType(PlayerType.ReadyReflex);
        }
    }

    public void SetArriveReflex()
    {
        // Restarted by name so only one delay runs at a time. The current cannon moves to
        // m_lastCurrentCB, where DoShowCrashShield can later send the role back.
        StopCoroutine("OnReflex");
        m_onUpdate = null;
        if (m_currentCannonBase != null)
        {
            m_lastCurrentCB = m_currentCannonBase;
        }
        m_currentCannonBase = null;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OPLISTEN, false));
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.LOOKPLAYER));

        StartCoroutine("OnReflex");
    }

    IEnumerator OnReflex()
    {
        // After intervalTime (0.06 scaled seconds), reflex listening comes back on and the
        // controller is updated. Movement resumes through OnUpdateReflex unless the role has
        // loaded or died in the meantime.
        yield return new WaitForSeconds(intervalTime);

        ReflexController.isReflexListen = true;
        reflexScriptControll.mUpdate();
        if (this.m_playerType != PlayerType.LOAD && m_playerType != PlayerType.DEATH)
        {
            m_onUpdate = OnUpdateReflex;
        }
    }

    /// <summary>
    /// Set back to true by OnIntervalTime when its countdown ends or the role loads or dies.
    /// </summary>
    public bool isActiveReflex = true;
    float curTime;
    /// <summary>
    /// Counts intervalTime down frame by frame and stops early when the role loads or dies; either
    /// way isActiveReflex ends up true.
    /// </summary>
    IEnumerator OnIntervalTime()
    {
        curTime = intervalTime;
        while (true)
        {
            curTime -= Time.deltaTime;
            if (curTime < 0)
            {
                isActiveReflex = true;
                break;
            }
            else if (this.m_playerType == PlayerType.LOAD || m_playerType == PlayerType.DEATH)
            {
                isActiveReflex = true;
                break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Delay in scaled seconds used by OnReflex and OnIntervalTime.
    /// </summary>
    float intervalTime = 0.06f;

    /// <summary>
    /// Works like OnUpdateEmission, and each step is capped by GetLeftDis so the role stops at the
    /// remaining distance: with 0.32 planned and 0.1 left, it moves 0.1.
    /// </summary>
    private void OnUpdateReflex()
    {
        reflexScriptControll.SetReflexObj(reflexScriptControll.emptyPointObj);
        float _speed = m_emissionSpeed * CommonTools.GetDeltaTime_Adjust();
        if (_speed > reflexScriptControll.GetLeftDis())
        {
            _speed = reflexScriptControll.GetLeftDis();
        }
        this.transform.Translate(0, _speed, 0, Space.World);

        m_distance = this.transform.position.y - m_startHeight + ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.saveDistance;
        if (m_distance > m_gameDataModule.Distance)
            m_gameDataModule.Distance = m_distance;
    }

    /// <summary>
    /// 当角色碰到电流时执行
    /// </summary>
    /// <param name="mData"></param>
    void OnRoleTriggerSwitch(object mData)
    {
        // mData must be a ZSBoomAbstract. It becomes the fallback cannon for the bounce, and the
        // static invincibility flag is set for every instance.
        isSwitchTriggerInvincible = true;

        DoShowCrashShield((ZSBoomAbstract)mData);

    }

    public static bool isSwitchTriggerInvincible;//触发开关板子时无敌
    #region ROLE DEATH
    /// <summary>
    /// Colours written to _Color and _SColor of the role material on a poison gas death.
    /// </summary>
    private Color deathColor = new Color(65.0f / 255.0f, 88.0f / 255.0f, 0.0f / 255.0f, 1);
    private Color deathColor1 = new Color(13.0f / 255.0f, 66.0f / 255.0f, 0.0f / 255.0f, 1);
    public void OnRoleDeath(PlayerType playerType)
    {
        // Saved for PlayerDistance before anything else changes.
        deathPostion_y = transform.position.y;

        isReflecting = false;

        // Every buff listed is cancelled, so none outlives the role.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.Line);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.shield);
        //预防角色在碰撞时同时被炸死
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.doubleGold);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.doubleScore);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon1);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.JumpCannon3);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.sprint);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellation, BuffType.SlowTime);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshRoleInCannon, false);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnPlayerDeath, null);

        var _trailRender = gameObject.GetComponentInChildren<TrailRenderer>();
        if (_trailRender != null)
        {
            _trailRender.enabled = false;
        }

        // Only DEATH shakes the camera. Death_By_PoisonGas tints the material and turns colliders
        // off instead; SwitchType passes only DEATH, so other types arrive through direct calls.
        if (playerType == PlayerType.DEATH)
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CAMERATYPE, CameraType.SHAKE));

        }
        else if (playerType == PlayerType.Death_By_PoisonGas)
        {
            roleMaterial.SetColor("_Color", deathColor);
            roleMaterial.SetColor("_SColor", deathColor1);
            SetCollidersEnabled(false);
        }

        PlayAniamtion("death");

        m_onUpdate = null;

        ActiveEmissionEffect(false);

        // Only collision forwarding stops; trigger forwarding through m_onTrightEnter stays
        // active.
        m_collisionListen.m_onCollisionEnter = null;

        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OPLISTEN, false));
    }
    #endregion
}
