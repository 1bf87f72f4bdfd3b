/*
 * Bootstraps the game from a scene object kept across scene loads. Awake publishes the static
 * instance and finds the UI camera. Start starts game data, hands m_uiRoot to the view manager and
 * runs GameApp.Starup. It then applies the saved audio and language settings, subscribes to the
 * refresh-time event and starts three once-per-second InvokeRepeating calls. Update handles debug
 * keys and writes the quit time to prefs while canGetTime is set.
 */
using LitJson;
using UnityEngine;

public class GameLauncher : MonoBehaviour
{
    public GameObject roleUI;
    public GameObject shopUI;
    public GameObject levelUI;
    public GameObject scoreUI;
    public GameObject mainUI;

    public UIPanel rolePanelUI;

    /// <summary>
    /// 获取退出时间
    /// </summary>
    public bool canGetTime = false;
    /// <summary>
    /// After a save, the next one is due 14 s later (the interval minus 1); OnRefreshTime pulls it
    /// to one second ahead.
    /// </summary>
    float quitTimeSaveInterval = 15;
    float nextQuitTimeSave = 0f;
    public GameObject m_uiRoot;
    public static GameLauncher instance;
    public Camera uiCamera;
    #region 功能开关


    [Tooltip("打开测试UI工具")]
    public bool isDebugUI;




    public bool isLocalTime;

    public bool isDebugCannon;

    [Tooltip("是否开启道具")]
    public bool isOpenCustomspass = true;

    [Tooltip("是否开启关卡路径点")]
    public bool isOpenLevelPoint = true;

    [Tooltip("是否开启皇冠")]
    public bool isOpenCrown = true;
    [Tooltip("是否开启伟大的财富")]
    public bool isGreatWealth;

    public bool jsonMapTest;
    public FatigueController fatigueController;
    #endregion

    void Awake()
    {
        // Set in Awake so other components' Start methods can read GameLauncher.instance; for
        // example, Camera_RenderTex.LoadRenderTex uses its m_uiRoot.
        instance = this;
        Crasheye.RegisterLogCallback();
        uiCamera = transform.GetComponentInChildren<Camera>();       
        isDebugCannon = false;

    }

    void doFatigueController()
    {
        fatigueController.UpdateFatigue();
    }
    void Start()
    {
        GameDataModule.GameStart();
        DontDestroyOnLoad(transform.gameObject);

        // Only logs; startup continues and SetUIRoot still receives the null root.
        if (m_uiRoot == null)
        {
            //错误启动游戏
            Debug.LogError("显示层需要有UIRoot!");
        }
        ZEntity<ZViewSystemManager>.GetEntity().SetUIRoot(m_uiRoot);
        ZEntity<GameApp>.GetEntity().Starup();

        ModuleManager.GetLevelDataModule().RefreshNextLevelID();

        AudioListener.volume = ModuleManager.GetExcelDataModule().IsAudioOpen ? 1 : 0;

        LanguageManager.SetLanguageForFirstLogin();

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime); 

        // Methods are invoked by name string, with no initial delay, every second; renaming one
        // stops its call without a compile error.
        InvokeRepeating("doTurntableController", 0, 1);

        InvokeRepeating("DoTurntableInvoke", 0, 1);

        InvokeRepeating("doFatigueController", 0, 1);

        if (GameDataModule.GetGameStartTimes() == 2)
        {
            // The ratio is 0 when the count is 0, otherwise for example 6 / 4 = 1.5, which is sent
            // as text. It is computed only on the second game start.
            float interstitialsPerGame = GameDataModule.GetGameTimes_Iap() == 0 ? 0 : ((float)GameDataModule.GetAD_interailTimes() / GameDataModule.GetGameTimes_Iap());

            UmengUtils.m_builder.SendMessageByID(GAEventType.ad_Interstitial_Iap, interstitialsPerGame.ToString());
        }
        if (isGreatWealth)
        {
            ViewTools.DoConsumption(999999, CurrencyType.star);
            ViewTools.DoConsumption(999999, CurrencyType.Diamonds);
            // Calls DoConsumption for Rolepiece indices 1 through 8.
            for (int i = 1; i < 9; i++)
            {
                ViewTools.DoConsumption(9999, CurrencyType.Rolepiece, null, i);
            }
        }
    }

    private void OnRefreshTime(object mValue)
    {
        nextQuitTimeSave = Time.time + 1;//存档时间重置
    }

    void DoTurntableInvoke()
    {
        // Passes the elapsed time in whole seconds.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshBlinkOne, (int)Time.time);
    }

    void doTurntableController()
    {
        ModuleManager.GetTurntableDataModule().DoController();
    }
    void Update()
    {
        #region 测试代码
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.EXIT_VIEW);
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
        }
        // A save at t = 100 sets the next due time to 114, and the first frame after that writes
        // again.
        if (canGetTime && Time.time > nextQuitTimeSave)
        {
            nextQuitTimeSave = Time.time + quitTimeSaveInterval - 1;
            ModulePrefs.SetString(CommonDefine.QuitTime, DateTimeTool.DateTimeToString(LocalTime.now));
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            //调用角色喷射
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.JumpEmission));
        }

        #endregion
    }

    /// <summary>
    /// 记录测试关卡
    /// </summary>
    /// <param name="lvl"></param>
    public static void RecordTestMap(int lvl)
    {
    }

    /// <summary>
    /// Forwards the pause flag to listeners of On_ApplicationPause.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ApplicationPause, pause);
    }

 
}
