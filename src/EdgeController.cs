/*
 * Turns a hit on the bottom edge collider into either a shield break or a player death. Builder
 * clones the edge prefab. Start hooks OnCollisionRegister onto the bottom collider's
 * BoomOnTriggerController. SetTarget moves the edge to the target's height. With a shield
 * equipped, a hit only plays a sound and raises a shield-crash event. Otherwise it calls
 * ShowRespawn, sends analytics and broadcasts a CRASH_OVER event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 两侧和上下碰撞的边界 内部功能
/// </summary>

public class EdgeController : MonoBehaviour {
    /// <summary>
    /// 底部
    /// </summary>
    public Collider m_bottom;

    /// <summary>
    /// Created in Start from m_bottom, and the collision callback is wired through it, so m_bottom
    /// must be assigned before Start runs.
    /// </summary>
    private BoomOnTriggerController m_bottomRegister;


    /// <summary>
    /// 当前已实例化角色
    /// </summary>
    public GameObject m_target;

    /// <summary>
    /// 构造器
    /// </summary>
    public static EdgeController Builder()
    {
        // The loaded prefab must carry an EdgeController, because the component is read straight
        // off the clone.
        GameObject obj = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/GamePre/GameEdgeController/EdgeController"));
        return obj.GetComponent<EdgeController>();
    }

    void Start()
    {
        m_bottomRegister = BoomOnTriggerController.Instance(m_bottom.gameObject);

        m_bottomRegister.CollisionEnterBack = OnCollisionRegister;
    }


    /// <summary>
    /// 当角色碰撞时
    /// </summary>
    /// <param name="collision"></param>
    public void OnCollisionRegister(Collision collision)
    {
        //处理碰撞到边缘时的逻辑

        if (ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield)
        {
            // With a shield equipped the hit is absorbed: the early return skips ShowRespawn, the
            // analytics and the CRASH_OVER event.
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }

        Debug.Log("OnCollisionRegister");
        // Without a shield the steps run in this order: ShowRespawn with DEATH, analytics only
        // when currLevel exists, then the CRASH_OVER event, which is sent even when currLevel is
        // null.
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);

        if (PlayerController.instance.currLevel != null)
        {
            //友盟统计
            UmengUtils.m_builder.SendMessageByID(GAEventType.Level_XXX_Dead.Replace("XXX", PlayerController.instance.currLevel.name.ToString()), "1");



            // Chapter events are sent only in the Level match type. Each payload joins
            // CurrChapter_LevelID, the text _1_ and the player distance, so ID 5 at distance 120
            // gives 5_1_120.
            if (ModuleManager.GetGameController.m_mathchType == MatchType.Level)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Chapter_XXX_Dead.Replace("XXX", ModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.ID.ToString()), "1");


                //友盟自定义事件记录当前关卡死亡次数 以及死亡人大概步数
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance().ToString());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID + "_1_" + PlayerController.instance.PlayerDistance().ToString());

                // These two events carry the chapter-level ID alone, without the distance.
                UmengUtils.m_builder.SendMessageByID(GAEventType.guanqia_siwang_cishu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID.ToString());
                UmengUtils.m_builder.SendFirstMessageByID(GAEventType.guanqia_siwang_renshu_wujindu, ModuleManager.GetLevelDataModule().CurrChapter_LevelID.ToString());
                
            }
        }

        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OVERTYPE, OverType.CRASH_OVER));
    }

    /// <summary>
    /// 设置目标
    /// </summary>
    /// <param name="target"></param>
    public void SetTarget(GameObject target)
    {
        m_target = target;

        // Only the target's Y is used, with X and Z pinned to 0. The position is set once here and
        // does not follow the target afterwards.
        transform.position = new Vector3(0, m_target.transform.position.y, 0);
    }

    /// <summary>
    /// 销毁本地对象
    /// </summary>
    public void DestroyLocal()
    {
        Destroy(gameObject);
    }

}
