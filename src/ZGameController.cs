using KEngine;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// The in-game controller, built when the game state is entered. It owns the camera, input,
/// edge, effect and scene controllers and the role, and receives the ZEventManager events of a
/// run: start (CC_REFRESH_GAMETYPE), player type, camera, landing, input on/off, death and game over.
/// A run: start builds the role in the bottom cannon of the map; each landing counts an arrival;
/// a death (ShowRespawn) and the following game-over event open the respawn view, whose end calls
/// DoOver (result view) or RespawnDestroyController + DoRespawn (the next start is a respawn: the
/// role comes back as a rocket at the death point).
/// </summary>
public class ZGameController : ZEventExecute
{
    /// <summary>
    /// 1 at normal speed, 0.3 while the slow-time buff runs.
    /// </summary>
    public static float speedMultiply = 1;

    public MatchType m_mathchType = MatchType.Infinite;
    public GameType m_gameType;

    /// <summary>
    /// Added to the role's climbed height; a respawn keeps the distance reached before death.
    /// </summary>
    public float saveDistance;

    public bool isLadderUping;
    public bool isPlaySafeCannon;
    public bool isShowViewGold;

    /// <summary>
    /// Cannons reached in this run after the first one.
    /// </summary>
    public int ArriveCannon;

    /// <summary>
    /// The roles on their cannons in the main menu; removed when a run starts.
    /// </summary>
    public SelectRoleBehaviourScript selectScript;

    private CameraController m_cameraController;
    private GameHandlerController m_opController;
    private SceneController m_sceneController;
    private EdgeController m_edgeController;

    private Vector3 m_respawnPoint = Vector3.back;
    private Vector3 m_deathPoint;
    private bool m_isDead;
    private bool m_isOver;
    private bool m_isLevelComplete;

    /// <summary>
    /// Respawns taken in this run: the diamond price of the next one is 5 more each time.
    /// </summary>
    private int m_respawnTimes;
    private ObstacleWall m_crashWall;

    public ZGameController()
    {
        m_cameraController = CameraController.Builder(Camera.main);
        m_opController = new GameHandlerController();
        m_sceneController = new GameObject("SceneController").AddComponent<SceneController>();
        m_edgeController = EdgeController.Builder();
        BuildSelectRole();

        string[] effects = new string[] { "Effect_Role", "Effect_TakeOff", "Effect_Jet03", "Effect_StarsBoom", "Effect_dapao_white" };
        for (int i = 0; i < effects.Length; i++)
        {
            GameObject effect = Object.Instantiate(LoadManager.Load<GameObject>(CommonDefine.ResourcesPath_Effect + effects[i]));
            EffectController.Builder().AddEffect(effects[i], effect);
        }

        int[] ids = new int[]
        {
            (int)ZEventType.CC_REFRESH_GAMETYPE,
            (int)ZEventType.CC_REFRESH_OVERTYPE,
            (int)ZEventType.CC_REFRESH_PLAYERTYPE,
            (int)ZEventType.CC_REFRESH_CURRENTCANNON, (int)ZEventType.CC_Refresh_ArriveCannon,
            (int)ZEventType.CC_REFRESH_OPLISTEN, (int)ZEventType.CC_Refresh_Rocket_Slide, (int)ZEventType.CC_Refresh_Rotate_Cannon,
            (int)ZEventType.CC_REFRESH_CAMERATYPE, (int)ZEventType.CC_REFRESH_CAMERASIZETYPE,
            (int)PlayerEventEnum.RefreshSpeed,
            (int)ZEventType.CC_REFRESH_UNLOCK, (int)ZEventType.CC_START_GAME,
        };
        ZEventManager eventManager = ZEntity<ZEventManager>.GetEntity();
        foreach (int id in ids)
        {
            eventManager.EventRegister(id, this);
        }
    }

    /// <summary>
    /// The main menu's roles and cannons: a run destroys them, the way home builds them again.
    /// </summary>
    public void BuildSelectRole()
    {
        selectScript = new GameObject("SelectRoleBehaviourScript").AddComponent<SelectRoleBehaviourScript>();
    }

    public PlayerController GetPlayerController
    {
        get { return PlayerController.instance; }
    }

    public CameraController GetCameraController
    {
        get { return m_cameraController; }
    }

    public SceneController GetSceneController
    {
        get { return m_sceneController; }
    }

    public GameHandlerController GetOpController
    {
        get { return m_opController; }
    }

    public void OperateEvent(ZEventData eventObject)
    {
        int id = eventObject.m_eventId;
        object value = eventObject.m_eventObject;

        if (id == (int)ZEventType.CC_REFRESH_GAMETYPE)
        {
            OnSingleBegin();
        }
        if (id == (int)ZEventType.CC_REFRESH_OVERTYPE)
        {
            OnGameOver((OverType)value);
        }
        if (id == (int)ZEventType.CC_REFRESH_PLAYERTYPE)
        {
            // A launch needs a cannon: the endless start's launch finds none under a respawned rocket.
            if ((PlayerType)value != PlayerType.EMISSION || GetPlayerController.CurrentCannonBase != null)
            {
                GetPlayerController.SwitchType((PlayerType)value);
            }
        }
        if (id == (int)ZEventType.CC_REFRESH_CURRENTCANNON || id == (int)ZEventType.CC_Refresh_ArriveCannon)
        {
            ArriveAt((ZSBoomAbstract)value);
        }
        if (id == (int)ZEventType.CC_REFRESH_OPLISTEN)
        {
            m_opController.m_opListen.IsListen = (bool)value;
        }
        if (id == (int)ZEventType.CC_Refresh_Rocket_Slide)
        {
            GetPlayerController.RefreshRolePosition(value);
        }
        if (id == (int)ZEventType.CC_Refresh_Rotate_Cannon)
        {
            BoomDriRotation cannon = GetPlayerController.CurrentCannonBase as BoomDriRotation;
            if (cannon != null)
            {
                cannon.DoRotate();
            }
        }
        if (id == (int)ZEventType.CC_REFRESH_CAMERATYPE)
        {
            m_cameraController.SwitchCameraType((CameraType)value);
        }
        if (id == (int)ZEventType.CC_REFRESH_CAMERASIZETYPE)
        {
            m_cameraController.SwitchCameraType((CameraSizeType)value);
        }
        if (id == (int)PlayerEventEnum.RefreshSpeed)
        {
            GetPlayerController.OnBomb((float)value);
        }
        // 主界面用星星解锁角色；领取次日礼包后重建角色，次日角色加入
        if (id == (int)ZEventType.CC_REFRESH_UNLOCK)
        {
            ModuleManager.GetExcelDataModule().ResolveRole((int)value);
        }
        if (id == (int)ZEventType.CC_START_GAME && ModuleManager.GetGameDataModule().PullNextDay && selectScript != null)
        {
            selectScript.CreateNextDayUnlockRole();
        }
    }

    /// <summary>
    /// A run starts. A fresh run uses the level map built by On_CreateLevelMap, or else builds an
    /// endless map, resets the score and seats the role in the bottom cannon. After a respawn the
    /// map and the distance stay, and the role starts as a rocket at the death point.
    /// </summary>
    void OnSingleBegin()
    {
        GameDataModule gameDM = ModuleManager.GetGameDataModule();
        ZSBoomAbstract startCannon = null;
        bool isLevelMap = m_sceneController.TakeLevelMap();
        if (gameDM.isRespawn)
        {
            m_gameType = GameType.RESPAWN;
            saveDistance = gameDM.Distance - m_respawnPoint.y;
            if (m_crashWall != null)
            {
                m_crashWall.gameObject.SetActive(false);
                m_crashWall = null;
            }
        }
        else
        {
            m_gameType = GameType.STARUP;
            if (!isLevelMap)
            {
                m_mathchType = MatchType.Infinite;
                m_sceneController.CreateInfiniteMap();
            }
            startCannon = m_sceneController.FindBottomCannon();
            saveDistance = 0;
            m_respawnTimes = 0;
            gameDM.InitDoubleCount();
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_GAMEDATAMODULE, null));
        }
        ArriveCannon = 0;
        isLadderUping = false;
        m_isDead = false;
        m_isOver = false;
        m_isLevelComplete = false;

        if (selectScript != null)
        {
            Object.Destroy(selectScript.gameObject);
            selectScript = null;
        }

        PlayerController role = PlayerController.Building(startCannon, gameDM.LastPlayRoleId);
        BuffController.Building(role.gameObject);
        if (startCannon != null)
        {
            m_edgeController.SetTarget(startCannon.gameObject);
        }
        else
        {
            m_sceneController.StartCoroutine(m_sceneController.YieldRespawnRocketExit());
        }

        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshGameType, m_gameType);
    }

    /// <summary>
    /// The role entered a cannon (the cannon's trigger sends the enter and the confirm event, a
    /// shield bounce or a rocket landing send CC_REFRESH_CURRENTCANNON). Only the first of them
    /// seats the role and counts the arrival. A rocket passes the cannons; it lands by itself after
    /// RocketExit.
    /// </summary>
    void ArriveAt(ZSBoomAbstract cannon)
    {
        PlayerController role = GetPlayerController;
        if (role.m_playerType == PlayerType.LOAD && role.CurrentCannonBase == cannon)
        {
            return;
        }
        if (role.m_playerType == PlayerType.None || role.m_playerType == PlayerType.RocketReady
            || role.m_playerType == PlayerType.RocketStay || role.m_playerType == PlayerType.RocketExit)
        {
            return;
        }
        // counted before the role loads: the tutorial check in LOAD reads the count of this cannon
        ArriveCannon++;
        role.SetCurrentCannonBase(cannon);
        m_edgeController.SetTarget(cannon.gameObject);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ArriveCannon, cannon);
    }

    /// <summary>
    /// The role dies (wall, edge, poison, cannon explosion). The game-over event that follows
    /// opens the respawn view.
    /// </summary>
    public void ShowRespawn(PlayerType type)
    {
        if (m_isDead)
        {
            return;
        }
        m_isDead = true;
        m_deathPoint = GetPlayerController.transform.position;
        GetPlayerController.SwitchType(type);
    }

    void OnGameOver(OverType type)
    {
        if (m_isOver)
        {
            return;
        }
        m_isOver = true;
        GetPlayerController.CrashDeath(type);
        KAsync.Start().WaitForSeconds(1f).Then(() =>
        {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.RESPAWN);
            DeployRespawn();
        });
    }

    /// <summary>
    /// The open respawn view offers a video (while today's video respawns last) and diamonds.
    /// </summary>
    void DeployRespawn()
    {
        RespawnViewModule respawn = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<RespawnViewModule>(ViewNames.RESPAWN);
        if (GameDataModule.IsCanVideoRespawn())
        {
            respawn.DeployVideoAndGold(m_respawnTimes);
        }
        else
        {
            respawn.DeployGold(m_respawnTimes);
        }
    }

    /// <summary>
    /// The role passed the end of the level: it shrinks away and the result view follows.
    /// </summary>
    public void OnLevelEnd()
    {
        m_isDead = true;
        m_isOver = true;
        m_isLevelComplete = true;
        m_opController.m_opListen.IsListen = false;
        GetPlayerController.SwitchType(PlayerType.EMISSIONSmall);
        m_cameraController.SwitchCameraType(CameraType.Ending);
        KAsync.Start().WaitForSeconds(1f).Then(() =>
        {
            DoOver();
        });
    }

    /// <summary>
    /// The run is over: a cleared level keeps its best score, its crowns and unlocks, then the result
    /// view opens.
    /// </summary>
    public void DoOver()
    {
        GameDataModule gameDM = ModuleManager.GetGameDataModule();
        if (m_mathchType == MatchType.Level && m_isLevelComplete)
        {
            LevelDataElement level = ModuleManager.GetLevelDataModule().GetCurrentLevelElement();
            level.score = Mathf.Max(level.score, (int)gameDM.AllCount);
            level.SaveData();
            ModulePrefs.SetInt("Level_Crown_Count" + level.data.index, level.GetMaxStarIcon());
        }
        gameDM.isRespawn = false;
        m_respawnPoint = Vector3.back;
        m_crashWall = null;
        // An endless score that reaches the next score chest opens it first; it ends in DoOver again.
        if (m_mathchType == MatchType.Infinite)
        {
            ChestDataModule chestDM = ModuleManager.GetChestDataModule();
            Chest_Chest chest = chestDM.CheckScore((int)gameDM.AllCount);
            if (chest != null)
            {
                ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ChestViewModule>(ViewNames.Chest).DeployReward(chestDM.RandomReward(chest));
                ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.Chest);
                return;
            }
        }
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.REPORT_VIEW);
    }

    /// <summary>
    /// A respawn was chosen: the dead role (and its buffs) goes, and the next start is a respawn
    /// at the death point.
    /// </summary>
    public void RespawnDestroyController()
    {
        EffectController.Builder().CloseAllEffect();
        GetPlayerController.DestroyLocal();
        BuffController.instance.DestroyLocal();
        m_respawnPoint = m_deathPoint;
        m_respawnTimes++;
        ModuleManager.GetGameDataModule().isRespawn = true;
    }

    /// <summary>
    /// The main view is back after a respawn was chosen. Unless it has already restarted the
    /// level itself (first level), the run goes on: the level is entered again, or the endless
    /// run restarts through the main view.
    /// </summary>
    public void DoRespawn()
    {
        if (!m_isDead)
        {
            return;
        }
        if (m_mathchType == MatchType.Level)
        {
            ModuleManager.GetLevelDataModule().RestartCurLvl();
        }
        else
        {
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).RespawnGame();
        }
    }

    /// <summary>
    /// Vector3.back when there is no respawn point.
    /// </summary>
    public Vector3 GetRoleRespawnPoint()
    {
        return m_respawnPoint;
    }

    public void SetRoleRespawnNull()
    {
        m_respawnPoint = Vector3.back;
    }

    public ZSBoomAbstract GetNextCannonByPlayPos()
    {
        return m_sceneController.FindCannonAbove(GetPlayerController.transform.position.y);
    }

    /// <summary>
    /// The map piece above the one whose rocket exit the role passed.
    /// </summary>
    public MapElement GetRocketEndMap(MapElement map)
    {
        return m_sceneController.GetNextMap(map);
    }

    /// <summary>
    /// A rocket crashed into the wall: a respawn removes it, so the next rocket can pass.
    /// </summary>
    public void OnRoleDeathByWall(ObstacleWall wall)
    {
        m_crashWall = wall;
    }

    public bool IsNormalSpeed()
    {
        return speedMultiply == 1;
    }
}
