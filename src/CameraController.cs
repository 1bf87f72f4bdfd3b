/*
 * Drives an orthographic camera through two independent per-frame delegates. m_onUpdate moves the
 * camera's position: it follows the player, a cannon or a rocket offset, or tracks the UI scroll
 * view. m_onSize eases orthographicSize toward a target. Each SwitchCameraType overload replaces
 * one delegate, so a mode keeps running every frame until the next switch. Builder attaches the
 * component and fills its references; Start then spawns a background as a child of the camera and
 * applies the size mode before the position mode. Easing uses Lerp scaled by Time.deltaTime, which
 * closes a share of the remaining gap each frame rather than moving at a fixed speed.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject m_cameraBackGround;  //摄影机背面贴图
    public Camera m_camera;                //Main camera        
    /// <summary>
    /// Last followed position; the follow modes read only its y.
    /// </summary>
    private Vector3 m_target = Vector3.zero;
    /// <summary>
    /// Scales every Lerp factor. At 60 fps with the default 5, t is about 0.083, so a follow mode
    /// covers roughly 8% of the remaining distance per frame; Lerp clamps t at 1 on long frames.
    /// </summary>
    public float m_speed = 5;             //Move vector3 speed
    /// <summary>
    /// Orthographic size is half the visible height, so the enlarge modes head for the smaller
    /// m_sizeMin to zoom in and the narrow modes head for m_sizeMax to zoom out.
    /// </summary>
    public float m_sizeMax = 5;          //Camera.size maximum
    public float m_sizeMin = 4;             
    /// <summary>
    /// When false, only the position delegate pauses; size easing still runs in Update.
    /// </summary>
    public bool m_isListen = true;       //是否监听          

    private delegate void OnUpdate();
    /// <summary>
    /// CameraController 视野更新事件
    /// </summary>
    private OnUpdate m_onUpdate;

    private delegate void OnSize();
    /// <summary>
    /// CameraController 视野尺寸事件
    /// </summary>
    private OnSize m_onSize;

    /// <summary>
    /// Camera type
    /// </summary>
    public CameraType m_cameraType;

    public CameraSizeType m_cameraSizeType = CameraSizeType.START;

    public GameObject slowCamera;

    //Blur shader.
    private CameraFilterPack_Blur_Movie _blurSpt;

    //Adapter:标记最大尺寸之前的X
    private float ENLARGE_Player_X;


    /// <summary>
    /// Camera Loader
    /// </summary>
    public static CameraController Builder(Camera camera)
    {
        // Fields are filled right after AddComponent; Unity calls Start later, before the first
        // Update, so Start already sees m_camera.
        CameraController cameraController = camera.gameObject.AddComponent<CameraController>();
        cameraController.m_camera = camera;
        // The camera needs a direct child named "Camera"; otherwise Transform.Find returns null
        // and reading gameObject throws.
        cameraController.slowCamera = camera.transform.Find("Camera").gameObject;
        cameraController._blurSpt = camera.transform.GetComponent<CameraFilterPack_Blur_Movie>();
        cameraController.SetSlow(false);
        return cameraController;
    }

    /// <summary>
    /// Get gameState
    /// </summary>
    public GameState GetGameState
    {
        get { return ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME); }
    }

    /// <summary>
    /// CameraController Start
    /// </summary>
    void Start()
    {
        // Must run before the SwitchCameraType calls below, because the START size mode calls
        // ToTransparent, which does nothing while the background is null.
        m_cameraBackGround = Instantiate(
            LoadManager.Load<GameObject>("Prefabs/GamePre/OtherObj/CameraBackGround"),
            transform.position + new Vector3(0, 0, 1), Quaternion.identity);
        m_cameraBackGround.transform.parent = m_camera.transform;
        m_camera.transform.position = new Vector3(0, 0, -10);
        m_target = m_camera.transform.position;
        // Size mode first, then position mode; whatever values the two fields hold at this point
        // become the initial modes.
        this.SwitchCameraType(m_cameraSizeType);
        this.SwitchCameraType(m_cameraType);
    }

    /// <summary>
    /// 是否透明处理
    /// </summary>
    /// <param name="istransparent"></param>
    public void ToTransparent(bool istransparent)
    {
        if (m_cameraBackGround != null && m_cameraBackGround.GetComponent<Renderer>() != null)
        {
            // Fades over 2 seconds. true snaps the background to opaque black and fades it to
            // fully clear; false starts clear and fades to 15% black.
            if (istransparent)
            {
                m_cameraBackGround.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 1);
                iTween.ColorTo(m_cameraBackGround, new Color(0, 0, 0, 0), 2);
            }
            else
            {
                m_cameraBackGround.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
                iTween.ColorTo(m_cameraBackGround, new Color(0, 0, 0, 0.15f), 2);
            }
        }
    }

    /// <summary>
    /// CameraController update 
    /// </summary>
    void Update()
    {
        // Runs before the listen check, so zoom easing continues even while m_isListen is false.
        if (m_onSize != null)
        {
            m_onSize();
        }

        if (m_camera == null || !m_isListen)
        {
            return;
        }

        if (m_onUpdate != null)
        {
            m_onUpdate();
        }
    }

    
    public void SwitchCameraType(CameraType cameraType)
    {
        m_cameraType = cameraType;
        switch (cameraType)
        {
            //null mode
            case CameraType.NULL:
                m_onUpdate = new OnUpdate(OnUpdateUI);
                break;
            //lookCannon mode
            case CameraType.LOOKCANNON:
                m_onUpdate = new OnUpdate(OnUpdateCannon);
                break;

            //LookPlayer mode
            case CameraType.LOOKPLAYER:
                m_onUpdate = new OnUpdate(OnUpdatePlayer);
                break;
            // The two plain shake modes clear the follower, so nothing overwrites the camera
            // position while iTween shakes it by 0.1 units per axis for 0.8 s or 0.3 s.
            case CameraType.SHAKE:
                m_onUpdate = null;
                iTween.ShakePosition(m_camera.gameObject,iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0f), "time", 0.8f));
                break;
            case CameraType.SHAKEFree:
                m_onUpdate = null;
                iTween.ShakePosition(m_camera.gameObject,iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0f), "time", 0.3f));
                break;
            // These two modes shake the camera's parent instead and keep a follower running on the
            // camera itself; both need the camera to have a parent transform.
            case CameraType.SHAkEparent:
                m_onUpdate = new OnUpdate(OnUpdatePlayer);
                iTween.ShakePosition(m_camera.transform.parent.gameObject,iTween.Hash("amount", new Vector3(1f, 1f, 0f), "time", 0.3f));
                break;
            case CameraType.SHAkELaser:
                m_onUpdate = new OnUpdate(OnUpdateCombos);
                iTween.ShakePosition(m_camera.transform.parent.gameObject,iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0f), "time", 0.7f));
                break;
            case CameraType.ChestFollow:
                m_onUpdate = new OnUpdate(OnUpdateChestFollow);
                break;
            case CameraType.Ending:
                m_onUpdate = null;
                break;

            // Each rocket mode presets rocketOffsetY: Ready starts its ramp at 3, Stay holds 5,
            // and Exit starts its descent from 5.
            case CameraType.LookRocketReady:
                rocketOffsetY = 3f;
                m_onUpdate = new OnUpdate(OnUpdateRocketReady);
                break;
            case CameraType.LookRocketStay:
                rocketOffsetY = 5f;
                m_onUpdate = new OnUpdate(OnUpdateRocketStay);
                break;
            case CameraType.LookRocketExit:
                rocketOffsetY = 5f;
                m_onUpdate = new OnUpdate(OnUpdateRocketExit);
                break;
            default:
                break;
        }
    }

    //chest follow up update
    void OnUpdateChestFollow()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            // MoveTowards moves at a constant 10 units per second toward 2 above the player,
            // unlike the proportional Lerp of the other modes; only y changes.
            m_camera.transform.position = Vector3.MoveTowards(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2, m_camera.transform.position.z), Time.deltaTime * 10);
        }
    }

    //连击镜头
    void OnUpdateCombos()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            // Eases toward 5 above the player with a fixed factor of 2, independent of m_speed.
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 5, m_camera.transform.position.z), Time.deltaTime * 2);
        }
    }

    public void SwitchCameraType(CameraSizeType cameraSizeType)
    {
        m_cameraSizeType = cameraSizeType;
        switch (cameraSizeType)
        {
            case CameraSizeType.ENLARGE_Player:
                // The player's x is captured once here; OnPlayerEnlarge eases toward this stored
                // value, not the player's live position. PlayerController.instance must be set.
                ENLARGE_Player_X = PlayerController.instance.transform.position.x;
                m_onSize = new OnSize(OnPlayerEnlarge);
                break;
            //narrow mode
            case CameraSizeType.NARROW_Player:
                m_onSize = new OnSize(OnPlayerNarrow);
                break;
            //enlarge mode
            case CameraSizeType.ENLARGE:
                m_onSize = new OnSize(OnEnlarge);
                break;
            //narrow mode
            case CameraSizeType.NARROW:
                m_onSize = new OnSize(OnNarrow);
                break;
            //start mode
            case CameraSizeType.START:
                // START snaps the size to 1 and OnStart eases it out to 5 at half speed. OVER does
                // the reverse: it snaps to 5 and eases to 1 at a tenth of the speed.
                m_camera.orthographicSize = 1;
                m_onSize = new OnSize(OnStart);
                this.ToTransparent(true);
                break;
            //over mode
            case CameraSizeType.OVER:
                m_camera.orthographicSize = 5;
                m_onSize = new OnSize(OnOver);
                this.ToTransparent(false);
                break;
            default:
                break;
        }
    }

    //enlarge
    void OnPlayerEnlarge()
    {
        // Position eases at twice the size rate: x moves to the captured player x and z to -6,
        // while size heads for m_sizeMin.
        m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(ENLARGE_Player_X, m_camera.transform.position.y, -6), Time.deltaTime * m_speed * 2);
        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, m_sizeMin, Time.deltaTime * m_speed);
    }

    //wide
    void OnPlayerNarrow()
    {
        // Mirror of OnPlayerEnlarge: x goes back to 0, z to -10, and size toward m_sizeMax.
        m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(0, m_camera.transform.position.y, -10), Time.deltaTime * m_speed * 2);
        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, m_sizeMax, Time.deltaTime * m_speed);
    }

    //target player update
    void OnUpdatePlayer()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2, m_camera.transform.position.z), Time.deltaTime * m_speed);
        }
    }

    //火箭发射前视野
    void OnUpdateRocketReady()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            // The offset grows by 0.01 per frame, not per second, so going from 3 to 5 takes 200
            // frames, about 3.3 s at 60 fps. OnUpdateRocketExit lowers it back to 3 the same way.
            rocketOffsetY += 0.01f;
            if (rocketOffsetY >= 5f)
            {
                rocketOffsetY = 5f;
            }
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocketOffsetY, m_camera.transform.position.z), Time.deltaTime * 6);
        }
    }

    //火箭发射后视野
    void OnUpdateRocketStay()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocketOffsetY, m_camera.transform.position.z), Time.deltaTime * 6);
        }
    }

    //火箭发射时视野
    void OnUpdateRocketExit()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            rocketOffsetY -= 0.01f;
            if (rocketOffsetY <= 3f)
            {
                rocketOffsetY = 3f;
            }
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocketOffsetY, m_camera.transform.position.z), Time.deltaTime * 6);
        }
    }
    private float rocketOffsetY = 3f;

    //UI滑屏视野更新
    public float uiValue = 0.008f;
    /// <summary>
    /// Maps the scroll view's local x straight to the camera x with no easing: a local x of -1250
    /// gives -1250 × 0.008 × -1 - 8 = 2. It moves this object's transform, which is the camera when
    /// the component is built by Builder.
    /// </summary>
    void OnUpdateUI()
    {
        float localPos_x = GameStartViewModule.m_MainScrollView.localPosition.x;
        transform.position = new Vector3(localPos_x * uiValue * -1 - 8, transform.position.y, transform.position.z);
    }
    //炮台看炮台时的视野
    void OnUpdateCannon()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            // Checks both the player and its current cannon base, since the cannon target can be
            // absent while the player exists.
            if (GetGameState.GetGameController.GetPlayerController.GetCurrentCannonBase() != null)
            {
                m_target = GetGameState.GetGameController.GetPlayerController.GetCurrentCannonBase().gameObject.transform.position;
                m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2, m_camera.transform.position.z), Time.deltaTime * m_speed);
            }
        }
    }

    //enlarge
    void OnEnlarge()
    {
        LerpCameraSize(m_sizeMin, 1f);
    }

    //wide
    void OnNarrow()
    {
        LerpCameraSize(m_sizeMax, 1f);
    }

    //start
    void OnStart()
    {
        LerpCameraSize(5, 0.5f);
    }

    //over
    void OnOver()
    {
        LerpCameraSize(1, 0.1f);
    }

    /// <summary>
    /// Shared by the four plain size modes. The factor is deltaTime × m_speed × speedscale; for
    /// example, OVER at m_speed 5 gives 0.5 × deltaTime, about 0.008 per frame at 60 fps.
    /// </summary>
    private void LerpCameraSize(float targetSize, float speedscale)
    {
        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, targetSize, Time.deltaTime * m_speed * speedscale);
    }

    /// <summary>
    /// Removes the background and this component but leaves the camera GameObject; Unity applies
    /// both destroys at the end of the frame.
    /// </summary>
    public void DestroyLocal()
    {
        GameObject.Destroy(m_cameraBackGround);
        GameObject.Destroy(this);
    }
    
    public void SetSlow(bool mValue)
    {
    }
}
