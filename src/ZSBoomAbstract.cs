/*
 * Base class for cannon elements. It turns the cannon's motion and rotation into JSON tween data,
 * picks which cannon comes next, and runs the empty, full and launch states through
 * SwitchBoomType. When a cannon goes full in some game types, it schedules a bomb countdown with
 * Invoke: BeforBombShrink speeds up the animator and schedules changeAnimatorSpeed and BombShink,
 * and BombShink reports the player's death. clear and PauseClearBomb cancel that chain. Awake
 * registers with EventRegistrar, OnTriggerEvent routes each event by id, and OnDestroy
 * unregisters. Subclasses supply ResetData, BoomPerformance and the angle methods.
 */
using LitJson;
using PathologicalGames;
using UnityEngine;
using System.Collections;

//The basic of Cannon
public abstract class ZSBoomAbstract : ElementObject, IEventObject
{
    protected ZSBoomAbstract()
    {
    }

    public override ElementObjectType GetElementType()
    {
        return ElementObjectType.Cannon;
    }

    /// <summary>
    /// Starts from the base type looked up by the child SkinnedMeshRenderer's name. A Fixed cannon
    /// becomes 2 when a child has a TweenPosition, or when it is an automatic BoomMove. A Rotate
    /// cannon becomes 3 under the same rules with TweenRotation and BoomRotation. Every other type
    /// is returned unchanged.
    /// </summary>
    public override int GetSubType()
    {
        SkinnedMeshRenderer smr = GetComponentInChildren<SkinnedMeshRenderer>();
        CannonDataType matchType = ElementTools.CannonBaseType[smr.name];
        int type = (int)matchType;
        TweenPosition tp = GetComponentInChildren<TweenPosition>();
        TweenRotation tr = GetComponentInChildren<TweenRotation>();
        switch (matchType)
        {
            case CannonDataType.Fixed:
                if (tp != null)
                {
                    type = 2;
                }
                else if (this is BoomMove && m_automatically)
                {
                    type = 2;
                }
                break;
            case CannonDataType.Rotate:
                if (tr != null)
                {
                    type = 3;
                }
                else if (this is BoomRotation && m_automatically)
                {
                    type = 3;
                }
                break;
            default:
                break;
        }

        return type;
    }

    /// <summary>
    /// An explicit TweenRotation on a child takes priority. Otherwise an automatic BoomRotation
    /// builds the data from its angles, and null means neither applies.
    /// </summary>
    public ElementData GetRotateData()
    {
        ElementData data = null;
        TweenRotation tr = GetComponentInChildren<TweenRotation>();
        if (tr != null)
        {
            data = new ElementData();
            data.from = tr.from;
            data.to = tr.to;
            data.delay = tr.delay;
            data.time = tr.duration;
            data.curve = tr.animationCurve;
            data.style = tr.style;
            data.GroupIndex = tr.triggerGroup;
        }
        else if (this is BoomRotation)
        {
            BoomRotation br = this as BoomRotation;
            if (br.m_automatically)
            {
                data = new ElementData();

                // Z angles are negated. A start angle at or beyond ±360 is capped at 360 with the
                // opposite sign, so a start of 400 gives a from.z of -360.
                if (br.m_startAngle < 360 && br.m_startAngle > -360)
                {
                    data.from = Vector3.forward * br.m_startAngle * -1;
                }
                else
                {
                    data.from = Vector3.forward * 360 * (br.m_startAngle > 0 ? -1 : 1);
                }
                // A sweep of less than a full turn ping-pongs between the two angles. A full turn
                // or more becomes a 360 degree loop, which turns negative along z unless the sweep
                // is below -360.
                if ((br.m_endAngle - br.m_startAngle) < 360 && (br.m_endAngle - br.m_startAngle) > -360)
                {
                    data.to = Vector3.forward * br.m_endAngle * -1;
                    data.style = UITweener.Style.PingPong;
                }
                else
                {
                    if ((br.m_endAngle - br.m_startAngle) < -360)
                    {
                        data.to = data.from + Vector3.forward * 360;
                    }
                    else
                    {
                        data.to = data.from + Vector3.forward * -360;
                    }
                    data.style = UITweener.Style.Loop;
                }

                // Example: start 30, end 120, current z 10 gives from.z -40 and to.z -130. With
                // speed 45, time = 90 / 45 = 2.0, rounded to two decimals.
                data.from = data.from - Vector3.forward * br.transform.eulerAngles.z;
                data.to = data.to - Vector3.forward * br.transform.eulerAngles.z;
                data.time = (float)System.Math.Round(Mathf.Abs(data.to.z - data.from.z) / br.m_speed, 2);
                data.curve = AnimationCurve.Linear(0, 0, 1, 1);
                data.delay = 0;
            }
        }

        return data;
    }

    /// <summary>
    /// Prefers a child TweenPosition. Otherwise an automatic BoomMove ping-pongs between its first
    /// two path points, so m_path needs at least two entries.
    /// </summary>
    public ElementData GetMobileData()
    {
        ElementData data = null;
        TweenPosition tp = GetComponentInChildren<TweenPosition>();
        if (tp != null)
        {
            data = new ElementData();
            data.from = tp.from;
            data.to = tp.to;
            data.delay = tp.delay;
            data.time = tp.duration;
            data.curve = tp.animationCurve;
            data.style = tp.style;
            data.GroupIndex = tp.triggerGroup;
        }
        else if (this is BoomMove)
        {
            BoomMove bm = this as BoomMove;
            if (bm.m_automatically)
            {
                data = new ElementData();
                data.from = bm.m_path[0].localPosition;
                data.to = bm.m_path[1].localPosition;
                data.delay = 0;
                // Example: points 4 units apart at speed 2 give 4 / 2 * 3 = 6 seconds.
                data.time = Vector3.Distance(bm.m_path[0].localPosition, bm.m_path[1].localPosition) / bm.m_speed * 3f;
                data.curve = AnimationCurve.Linear(0, 0, 1, 1);
                data.style = UITweener.Style.PingPong;
            }
        }
        return data;
    }

    /// <summary>
    /// An empty string means the cannon has no movement data to write.
    /// </summary>
    public override string WritePosition()
    {
        ElementData data = GetMobileData();
        if (data != null)
        {
            return JsonUtility.ToJson(data);
        }
        else
        {
            return string.Empty;
        }
    }

    public override string WriteRotation()
    {
        ElementData data = GetRotateData();
        if (data != null)
        {
            return JsonUtility.ToJson(data);
        }
        else
        {
            return string.Empty;
        }
    }

    public override string WriteScale()
    {
        return string.Empty;
    }

    //Initializes a reference  
    [SerializeField]
    public BoomType m_boomType;
    public bool isSprintCatchRole;
    protected BoomOnTriggerController m_triggerController;
    public GameObject m_barrel;
    protected Animator m_animator;
    /// <summary>
    /// Set when the player enters the trigger; OnEnable and OnDisable clear it.
    /// </summary>
    public bool m_isOnTriggerProcess;
    private GameObject m_BombEffect; //The effect of bomb  
    private float m_AnimatorSpeed;
    public bool m_isPause;
    public TweenElement tweenElement;
    public Effect_Safe m_EffectSafe;

    public ZSBoomAbstract m_nextCannon;
    /// <summary>
    /// A non-zero value picks the next cannon by its m_index and outranks m_nextCannon.
    /// </summary>
    public int m_nextCannonIndex = 0;

    //Gets the next jump to the cannon
    public ZSBoomAbstract GetNextCannon()
    {
        if (m_nextCannonIndex != 0)
        {
            var cannons = FindObjectsOfType<ZSBoomAbstract>();
            for (int i = 0; i < cannons.Length; i++)
            {
                if (cannons[i] != this && cannons[i].m_index == m_nextCannonIndex)
                {
                    return cannons[i];
                }
            }
        }
        if (m_nextCannon != null)
        {
            return m_nextCannon;
        }
        return GetPosYNextCannon();
    }

    private ZSBoomAbstract GetPosYNextCannon()
    {
        var cannons = FindObjectsOfType<ZSBoomAbstract>();
        ZSBoomAbstract cannon = null;
        // -5000 is the marker for "nothing found yet". Only cannons strictly above count. Example:
        // with this cannon at y 0 and others at 3, 1.5 and -2, the one at 1.5 is chosen.
        float nearestDis = -5000;
        for (int i = 0; i < cannons.Length; i++)
        {
            if (cannons[i] != this)
            {
                float dis = cannons[i].transform.position.y - transform.position.y;

                if (dis > 0)
                {
                    if (nearestDis == -5000 || dis < nearestDis)
                    {
                        nearestDis = dis;
                        cannon = cannons[i];
                    }
                }
            }

        }
        return cannon;
    }

    private bool m_storageCapacity;

    private bool isInit;

    /// <summary>  
    /// This functions is triggered when when the script is loaded  
    /// </summary>  
    protected virtual void Awake()
    {
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_PlayerEMISSION, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_ArriveLadderTarget, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_RefreshSafeAnimation, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.On_PauseCannon, this);
        // ResetData runs before the animator and trigger controller are fetched, so subclass
        // overrides cannot rely on those here.
        ResetData();
        m_animator = gameObject.GetComponentInChildren<Animator>();
        Collider collider = GetComponentInChildren<Collider>();
        if (collider)
        {
            // The trigger controller sits on the collider's own object and forwards its callbacks
            // to the virtual handlers here. A BoomRod without a collider is accepted without the
            // error log.
            m_triggerController = BoomOnTriggerController.Instance(collider.gameObject);
            //Add listeners of collision  
            m_triggerController.CollisionEnterBack = OnCollisionRegister;
            m_triggerController.TriggerEnterBack = OnTriggerRegister;
        }
        else if (!(this is BoomRod))
        {
            Debug.LogError(gameObject.name + " collider is null");
        }
        // remember the initial animator speed
        if (m_animator != null)
        {
            // Stores the base speed, which the bomb sequence multiplies and clear and BombShink
            // restore.
            m_AnimatorSpeed = m_animator.speed;
        }

        EventRegistrar.Builder.RegistrarObject(EventNameList.OnPlayerDeath, this);
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_PausePlayer, this);
    }

    private void OnPlayerDeath(object mValue)
    {
        clear();
    }

    /// <summary>  
    /// Pause game  
    /// </summary>  
    /// <param name="mValue"></param>  
    public virtual void e_PausePlayer(object mValue)
    {
        // The event payload must be a bool. Pausing stops the _onOpen tween, and resuming plays it
        // forward again.
        m_isPause = (bool)mValue;
        if (m_isPause)
        {
            tweenElement = ViewTools.StopTween(tweenElement, transform, TweentriggerType._onOpen);
        }
        else
        {
            tweenElement = ViewTools.PlayForwardAsType(tweenElement, transform, TweentriggerType._onOpen);
        }
    }
    public virtual void e_PauseCannon(object mValue)
    {
        m_isPause = (bool)mValue;
        if (m_isPause)
        {
            tweenElement = ViewTools.StopTween(tweenElement, transform, TweentriggerType._onOpen);
        }
        else
        {
            tweenElement = ViewTools.PlayForwardAsType(tweenElement, transform, TweentriggerType._onOpen);
        }
    }

    /// <summary>  
    /// Switch different cannon according to the boom type  
    /// </summary>  
    /// <param name="_boomType"></param>  
    public void SwitchBoomType(BoomType _boomType)
    {
        // BoomRod ignores every state change, including the reset in OnDisable.
        if (this is BoomRod) { return; }
        m_boomType = _boomType;
        switch (_boomType)
        {
            case BoomType.EMPTY_TYPE:
                OnEmpty();
                break;
            case BoomType.FULL_TYPE:
                OnFull();
                // A guide BoomDriRotation opens the rotate guide 0.3 seconds after going full and
                // closes it on launch.
                if (this is BoomDriRotation && (this as BoomDriRotation).isGuide)
                {
                    StartCoroutine(OpenGuide());
                }
                break;
            case BoomType.LAUNCH_TYPE:
                if (this is BoomDriRotation && (this as BoomDriRotation).isGuide)
                {
                    ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).CloseCannonRotateGuide();
                }
                OnLaunch();
                break;
            default:
                break;
        }
    }
    private IEnumerator OpenGuide()
    {
        yield return new WaitForSeconds(0.3f);
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).OpenCannonRotateGuide(this);
    }

    public void SetStorageCapacity(bool storageCapacity)
    {
        this.m_storageCapacity = storageCapacity;
    }

    //Empty type of navigation
    protected virtual void OnEmpty()
    {
        // Re-enables trigger listening so the player can be caught again. This relies on the
        // controller set in Awake.
        m_triggerController.IsListen = true;
    }

    [SerializeField]
    private bool isInvokeBomb;
    [SerializeField]
    private bool isBeforBombShrink;

    BoomDebug debugCannon;
    /// <summary>  
    /// Type of full  
    /// </summary>  
    protected virtual void OnFull()
    {
        // In debug mode one BoomDebug component is added and then reused, so later loads only
        // re-enable its updates.
        if (GameLauncher.instance.isDebugCannon)
        {
            if (debugCannon == null)
            {
                debugCannon = gameObject.AddComponent<BoomDebug>();
            }
            else
            {
                debugCannon.cantUpdate = false;
            }
        }
        // Stops listening while loaded, so a second trigger entry is ignored.
        m_triggerController.IsListen = false;
        if (m_storageCapacity)
        {
            PlayAnimation("xuli");
        }
        else
        {
            PlayAnimation("load");
            if (m_EffectSafe != null)
            {
                m_EffectSafe.PlayLoad();
            }
        }
        // The bomb countdown runs only when the cannon is not a safe cannon, the game type is
        // STARUP or RESPAWN, and the cannon is not a guide BoomDriRotation. For safe cannons the
        // refresh broadcast is sent only while isPlaySafeCannon is false.
        if (!ModuleManager.GetGameDataModule().IsSafeCannon)
        {
            if (ModuleManager.GetGameController.m_gameType == GameType.STARUP || ModuleManager.GetGameController.m_gameType == GameType.RESPAWN)
            {
                if (!(this as BoomDriRotation && (this as BoomDriRotation).isGuide))
                {
                    BombCountDown();
                }
            }
        }
        else
        {
            if (!(ModuleManager.GetGameController.isPlaySafeCannon))
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RefreshSafeAnimation, true);
            }
        }
    }
    /// <summary>  
    /// Type of Launch  
    /// </summary>  
    protected virtual void OnLaunch()
    {
        if (GameLauncher.instance.isDebugCannon && debugCannon != null)
        {
            debugCannon.cantUpdate = true;
        }
        m_triggerController.IsListen = false;
        // After 0.1 seconds, WaitEmission cancels the bomb timers and turns listening back on.
        StartCoroutine(WaitEmission());
        if (m_storageCapacity)
        {
            PlayAnimation("xulifashe");
        }
        else
        {
            PlayAnimation("emmision");
            if (m_EffectSafe != null)
            {
                m_EffectSafe.PlayEmission();
            }
        }
        CreateGunMuzzleEffect();

        if (m_EffectSafe != null)
        {
            ZAudioManager.Instantiate().PlayEffectAudio(CommonDefine.Audio_Props_Safe_Emission, 1f);
        }

        //Random cannon launch sound effect  
        string[] nameAudio = new string[] { "PackFolder/Sound/CannonLaunch1", "PackFolder/Sound/CannonLaunch2", "PackFolder/Sound/CannonLaunch3" };
        // The int overload of Random.Range excludes its maximum, so the index is 0, 1 or 2.
        int index = Random.Range(0, nameAudio.Length);
        ZAudioManager.Instantiate().PlayEffectAudio(nameAudio[index], 0.3f);
    }

    private IEnumerator WaitEmission()
    {
        yield return new WaitForSeconds(0.1f);
        clear();
        m_triggerController.IsListen = true;
    }


    /// <summary>  
    /// Call animation  
    /// </summary>  
    /// <param name="animationName"> Animation Clip Name</param>  
    public void PlayAnimation(string animationName)
    {
        if (m_animator == null)
        {
            return;
        }
        // Plays on layer 0 from normalized time 0, so a clip restarts even if it is already
        // playing.
        m_animator.Play(animationName, 0, 0f);
    }

    /// <summary>  
    /// Collision detection  
    /// </summary>  
    /// <param name="collision"></param>  
    protected virtual void OnCollisionRegister(Collision collision)
    {
    }

    // On callBack of Trigger Entered call the function
    protected virtual void OnTriggerRegister(Collider collider)
    {
        m_isOnTriggerProcess = true;
        
        // The two events below are sent outside spring mode, or for a sprint-catch cannon, which
        // first clears the player's current cannon. A cannon in spring mode that is not
        // sprint-catch hides itself and spawns the box effect instead.
        if (!ModuleManager.GetGameDataModule().IsSpring || isSprintCatchRole)
        {
            if (isSprintCatchRole)
            {
                PlayerController.instance.SetCurrCannonNull();
            }
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_CURRENTCANNON, this));
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_Refresh_ArriveCannon, this));
        }
        else
        {
            gameObject.SetActive(false);
            GameObject Effect_MuXiang = (PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2)).gameObject;
            // The effect sits 1 unit back along z from the cannon and shares its parent, so it
            // stays in place after the cannon is hidden.
            Effect_MuXiang.transform.position = gameObject.transform.position + new Vector3(0f, 0f, -1f);
            Effect_MuXiang.transform.parent = gameObject.transform.parent;
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
        }
    }

    /// <summary>  
    /// Test code  
    /// </summary>  
    public void TestAccept()
    {
        // OnTriggerRegister never reads its collider, so passing null works here.
        OnTriggerRegister(null);
    }
    public void e_ArriveLadderTarget(object mValue)
    {
        // Only active sprint-catch cannons break when the ladder target is reached.
        if (gameObject.activeSelf && isSprintCatchRole)
        {
            gameObject.SetActive(false);
            GameObject Effect_MuXiang = (PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2)).gameObject;
            Effect_MuXiang.transform.position = gameObject.transform.position + new Vector3(0f, 0f, -1f);
            Effect_MuXiang.transform.parent = gameObject.transform.parent;
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
        }
    }

    public void e_PlayerEMISSION(object mValue)
    {
        clear();
    }

    /// <summary>  
    /// To cut a Euler Angle of rotation  
    /// </summary>  
    /// <param name="rotation"></param>  
    /// <returns></returns>  
    public Quaternion AxialEuler(Quaternion rotation)
    {
        // Applies m_initAngle as a local rotation after the given rotation.
        return rotation * Quaternion.Euler(m_initAngle);
    }

    /// <summary>  
    /// Initialization coordinates  
    /// </summary>  
    protected Vector3 m_initAngle = new Vector3(0, 0, 0);

    public bool m_automatically = true;
    /// <summary>  
    /// Refresh data  
    /// </summary>  
    public abstract void ResetData();
    /// <summary>  
    /// To detonate  
    /// </summary>  
    public abstract void BoomPerformance();

    /// <summary>  
    /// Stop playing  
    /// </summary>  
    public abstract void StopPlay();

    /// <summary>  
    /// Gets the current cannon angle  
    /// </summary>  
    /// <returns></returns>  
    public abstract float GetCurrentAngle();

    /// <summary>  
    /// Set the current cannon angle  
    /// </summary>  
    /// <param name="angle"></param>  
    public abstract void SetCurrentAngle(float angle);

    /// <summary>  
    /// Destroy the cannon  
    /// </summary>  
    public void DestroyLocal()
    {
        Destroy(gameObject);
    }

    /// <summary>  
    /// Countdown  
    /// </summary>  
    public void BombCountDown()
    {
        // isInvokeBomb keeps repeated calls from stacking timers until clear or PauseClearBomb
        // resets it. The delay comes from config.
        if (!isInvokeBomb)
        {
            Invoke("BeforBombShrink", GetGameDataModule().getConfigData().beforBombShrinkTime);
            isInvokeBomb = true;
        }
    }

    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }
    //Before the bomb  
    public void BeforBombShrink()
    {
        // Runs at most once per countdown. Example: base speed 1 becomes 2 now and 3 after one
        // second, and BombShink later restores 1. Cancelling itself stops any second scheduled
        // call.
        if (!isBeforBombShrink)
        {
            isBeforBombShrink = true;
            m_BombEffect = (PoolManager.instance.poolEffect.DoSpawnNew("Effect_Cannon", null, 2)).gameObject;
            m_BombEffect.transform.parent = m_barrel.transform;
            m_BombEffect.transform.localPosition = new Vector3(0f, 0f, -1f);
            m_BombEffect.transform.localRotation = Quaternion.identity;
            m_animator.speed = 2 * m_AnimatorSpeed;
            PlayAnimation("Bomb");
            PlayerController.instance.DoFoucePlayAnimation("Bomb");
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)PlayerEventEnum.RefreshSpeed, 2f));
            Invoke("changeAnimatorSpeed", 1f);
            Invoke("BombShink", GetGameDataModule().getConfigData().bombShrinkTime * 1f);
            CancelInvoke("BeforBombShrink");
        }
    }

    //Create a muzzle flash effects  
    protected void CreateGunMuzzleEffect()
    {
        // A speed multiplier other than 1 picks the delayed effect variant.
        var effectName = ZGameController.speedMultiply == 1 ? "Effect_paokou_New" : "Effect_paokou_New_delay";
        var paokou_effect = (PoolManager.instance.poolEffect.DoSpawnNew(effectName, null, 2)).gameObject;
        // The effect spawns 0.8 units along the barrel's local y and is parented to the cannon so
        // it moves with it.
        paokou_effect.transform.position = m_barrel.transform.TransformPoint(0f, 0.8f, 0f);
        paokou_effect.transform.rotation = m_barrel.transform.rotation;
        paokou_effect.transform.parent = transform;
    }


    //Appeared bomb  
    public void BombShink()
    {
        Debug.Log("bomb name = " + gameObject.name);
        Debug.Log("BombShink");
        // Restores the animator speed, hides the barrel and opens the respawn flow as a DEATH. The
        // analytics messages below are sent only when the player has a current level, and the
        // chapter messages only in Level matches.
        m_animator.speed = m_AnimatorSpeed;
        m_BombEffect = (PoolManager.instance.poolEffect.DoSpawnNew("Effect_Boom", null, 2)).gameObject;
        m_BombEffect.transform.parent = gameObject.transform;
        m_BombEffect.transform.localPosition = new Vector3(0f, 0f, -1f);
        m_BombEffect.transform.localRotation = Quaternion.identity;
        m_barrel.SetActive(false);
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);
        if (PlayerController.instance.currLevel != null)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", PlayerController.instance.currLevel.name), "2");
            if(ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()),"2");
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_2_" + PlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_2_" + PlayerController.instance.PlayerDistance());
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID);
                
            }
        }
        // Sends the delayed-over type and cancels any remaining scheduled BombShink.
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OVERTYPE, OverType.DELAY_OVER));
        CancelInvoke("BombShink");
        if (GameLauncher.instance.isDebugCannon && debugCannon != null)
        {
            debugCannon.cantUpdate = true;
        }
    }


    /// <summary>  
    /// This function will pass the trigger when it is enabled  
    /// </summary>  
    public virtual void OnEnable()
    {
        // Pooled cannons are enabled again on reuse, so flags and data are reset, and the barrel
        // is shown again in case BombShink hid it.
        m_isOnTriggerProcess = false;
        m_isPause = false;
        //Refresh parameters
        ResetData();
        ViewTools.setGameObjectActive(m_barrel, true);
        DoWaitPlay();

        // The safe-cannon base effect is set up 0.1 seconds after enable.
        StartCoroutine(YieldSafe());
    }

    private IEnumerator YieldSafe()
    {
        yield return new WaitForSeconds(0.1f);
        // Any old effect is despawned before a new one is spawned under the barrel, or under the
        // cannon when there is no barrel. BoomStaticAutoLaunch cannons never get one.
        if (!(this is BoomStaticAutoLaunch) && ModuleManager.GetGameDataModule() != null && ModuleManager.GetGameDataModule().IsSafeCannon)
        {
            if (m_EffectSafe != null)
            {
                PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
                m_EffectSafe = null;
            }

            if (m_EffectSafe == null)
            {
                m_EffectSafe = PoolManager.instance.poolEffect.DoSpawnNew(CommonDefine.Effect_dizuo, m_barrel != null ? m_barrel.transform : this.transform, 0f).GetComponent<Effect_Safe>();
                m_EffectSafe.OnInitSafe(!ModuleManager.GetGameController.isPlaySafeCannon);
            }
        }
    }
    private void DoWaitPlay()
    {
        StartCoroutine(WaitPlay());
    }
    /// <summary>  
    /// To detonate delayed  
    /// </summary>  
    /// <returns></returns>  
    private IEnumerator WaitPlay()
    {
        // Waits to the end of the frame, so BoomPerformance runs after the other enable-time
        // setup. Cannons with m_automatically off never start it.
        yield return new WaitForEndOfFrame();
        if (m_automatically)
        {
            BoomPerformance();
        }
    }

    /// <summary>  
    /// This function will disable the trigger when they are  
    /// </summary>  
    public virtual void OnDisable()
    {
        m_isOnTriggerProcess = false;

        //Restore to the initial state of the switch
        SwitchBoomType(BoomType.EMPTY_TYPE);


        if (m_EffectSafe != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
            m_EffectSafe = null;
        }
    }


    public void changeAnimatorSpeed()
    {
        m_animator.speed = 3 * m_AnimatorSpeed;
    }

    public void clear()
    {
        // Unity's overloaded equality treats a destroyed object as null, so a late event after
        // destruction does nothing.
        if (this == null)
        {
            return;
        }
        isInvokeBomb = false;
        isBeforBombShrink = false;
        if (IsInvoking("BeforBombShrink"))
        {
            CancelInvoke("BeforBombShrink");
        }

        if (IsInvoking("BombShink"))
        {
            CancelInvoke("BombShink");
        }

        if (m_animator != null)
        {
            m_animator.speed = m_AnimatorSpeed;
        }
        if (IsInvoking("changeAnimatorSpeed"))
        {
            CancelInvoke("changeAnimatorSpeed");
        }
    }

    /// <summary>
    /// Unlike clear, this neither restores the animator speed nor cancels changeAnimatorSpeed.
    /// </summary>
    public void PauseClearBomb()
    {
        if (IsInvoking("BeforBombShrink"))
        {
            CancelInvoke("BeforBombShrink");
        }

        if (IsInvoking("BombShink"))
        {
            CancelInvoke("BombShink");
        }

        isInvokeBomb = false;
        isBeforBombShrink = false;
    }

    public void PauseReturn()
    {
        // Re-entering the full state runs OnFull again, which can restart the countdown because
        // its flags were reset. The idle clip then replaces the load animation.
        SwitchBoomType(BoomType.FULL_TYPE);
        PlayAnimation("idle");
    }

    public void JumpReset()
    {
        SwitchBoomType(BoomType.EMPTY_TYPE);
        PlayAnimation("idle");
    }

    void On_RefreshSafeAnimation(object mValue)
    {
        if (gameObject.activeSelf && m_EffectSafe != null)
        {
            m_EffectSafe.PlayAni();
        }
    }

    void On_Refresh_SpeedSlow(object mValue)
    {
        m_animator.speed = m_AnimatorSpeed;
    }

    /// <summary>
    /// The safe effect is returned to the pool before the base recovery runs. In JSON map test mode
    /// the sprint-catch flag is also cleared.
    /// </summary>
    public override void OnRecovery()
    {
        if (m_EffectSafe != null)
        {
            m_EffectSafe.OnRecovery();
            PoolManager.instance.poolEffect.DoDeSpawn(m_EffectSafe.transform);
            m_EffectSafe = null;
        }

        if (GameLauncher.instance.jsonMapTest)
        {
            isSprintCatchRole = false;
        }
        base.OnRecovery();
    }
    void OnDestroy()
    {
        EventRegistrar.Builder.RemoveObject(EventNameList.e_PlayerEMISSION, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.e_ArriveLadderTarget, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.OnPlayerDeath, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.e_PausePlayer, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.On_RefreshSafeAnimation, this);
        EventRegistrar.Builder.RemoveObject(EventNameList.On_PauseCannon, this);
    }
    public void OnTriggerEvent(object mValue)
    {
        // The event object must be a ZEventData. Its id picks the handler, and its payload is
        // passed through unchanged.
        ZEventData evt = mValue as ZEventData;
        switch (evt.m_eventId)
        {
            case EventNameList.e_PlayerEMISSION:
                e_PlayerEMISSION(evt.m_eventObject);
                break;
            case EventNameList.e_ArriveLadderTarget:
                e_ArriveLadderTarget(evt.m_eventObject);
                break;
            case EventNameList.OnPlayerDeath:
                OnPlayerDeath(evt.m_eventObject);
                break;
            case EventNameList.e_PausePlayer:
                e_PausePlayer(evt.m_eventObject);
                break;
            case EventNameList.On_PauseCannon:
                e_PauseCannon(evt.m_eventObject);
                break;
            case EventNameList.On_RefreshSafeAnimation:
                On_RefreshSafeAnimation(evt.m_eventObject);
                break;
            case EventNameList.On_Refresh_SpeedSlow:
                On_Refresh_SpeedSlow(evt.m_eventObject);
                break;
            default:
                break;
        }
    }

    public override void OnReset()
    {
        // With automatic off, WaitPlay skips BoomPerformance, and the data methods build nothing
        // from BoomMove or BoomRotation settings.
        this.m_automatically = false;
    }
}
