/*
 * Handles wall-like obstacles: naming the model from its mesh, material or sprite, and deciding
 * what a player collision does. GetModelNameUnity matches the first MeshFilter's mesh name, paired
 * with the first MeshRenderer's first material name, against a fixed table. When there is no
 * MeshFilter it falls back to sprite names, and otherwise it returns "ObstacleWallEmpty".
 * OnCollisionRegister either smashes the wall in the spring state or, after the invincibility,
 * jump, shield and idle checks, kills the player. When the player is in a rocket state it also
 * blows up the rocket and sends the crash-over event one second later instead of at once.
 */
using UnityEngine;
using ZFrame.Event;
using System.Collections;

public class ObstacleWall : ObstacleBase
{
    public override void Awake()
    {
        base.Awake();
        m_IsCanCrushed = false;
    }

    public override int GetSubType()
    {
        return 0;
    }

    protected string GetModelNameUnity()
    {
        // MeshFilter and MeshRenderer are looked up separately, each taking the first match found
        // in the hierarchy.
        MeshFilter meshFilter = GetComponentInChildren<MeshFilter>();
        if (meshFilter != null) {
            if (meshFilter.sharedMesh != null) {
                MeshRenderer meshRenderer = this.gameObject.GetComponentInChildren<MeshRenderer>();
                // A null mesh, a missing renderer or an empty material list skips the table and
                // ends at ObstacleWallEmpty.
                if (meshRenderer != null && meshRenderer.sharedMaterials.Length > 0) {
                    try
                    {
                        // Checks run top to bottom and the first matching pair wins. Every test
                        // reads material index 0.
                        if (meshFilter.sharedMesh.name.Equals("zhuan01") && meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                        {
                            return "ObsW1";
                        }

                        if (meshFilter.sharedMesh.name.Equals("zhuan02") && meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                        {
                            return "ObsW2";
                        }

                        if (meshFilter.sharedMesh.name.Equals("zhuan03") && meshRenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
                        {
                            return "ObsW3";
                        }

                        // 钢铁侠
                        //陷阱 - 齿轮
                        if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_002"))
                        {
                            return "ObstacleGear";
                        }
                        
                        //g管道/
                        if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_003"))
                        {
                            return "ObstaclePipeline1";
                        }

                        if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_001"))
                        {
                            return "ObstaclePipeline2";
                        }

                        if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("guandao_002"))
                        {
                            return "ObstaclePipeline3";
                        }

                        //陷阱 - 强化石
                        if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_001"))
                        {
                            return "ObstacleReinforcement";
                        }

                        //陷阱 - 电锯
                        if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_002_2"))
                        {
                            return "ObstacleSaw";
                        }

                        //陷阱 - 尖刺
                        if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_005"))
                        {
                            return "ObsW4";
                        }

                        //陷阱 - 破损机械板
                        if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_007"))
                        {
                            return "ObsW5";
                        }

                        //陷阱 - 激光
                        if (meshFilter.sharedMesh.name.Equals("Cube") && meshRenderer.sharedMaterials[0].name.Equals("shexian_0001"))
                        {
                            return "ObstacleLaser";
                        }
                    }
                    catch (System.Exception e) {
                        Debug.Log(e.ToString());
                    }
                }
            }
        } else {
            // Reached only when no MeshFilter exists. A sprite named neither "WallL" nor "WallR"
            // also ends at ObstacleWallEmpty.
            SpriteRenderer spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            if (spriteRenderer != null) {
                if (spriteRenderer.sprite.name == "WallL")
                {
                    return "WallLobj_left";
                }

                if (spriteRenderer.sprite.name == "WallR")
                {
                    return "WallRobj_right";
                }
            }
        } 

        return "ObstacleWallEmpty";
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }
    public override void OnEnable()
    {
        base.OnEnable();
    }
    public override void OnCollisionRegister(Collision collision)
    {
        // In the spring state the wall is smashed instead of hurting the player. It hides itself,
        // and a pooled box effect is placed one unit toward negative z under the same parent, with
        // a sound at volume 0.3.
        if (ModuleManager.GetGameDataModule().IsSpring)
        {
            gameObject.SetActive(false);
            GameObject boxEffect = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2).gameObject;
            boxEffect.transform.position = gameObject.transform.position + new Vector3(0, 0, -1);
            boxEffect.transform.parent = gameObject.transform.parent;
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
            return;
        }
        // Among these obstacles, only the wall checks this static flag. The check comes after the
        // spring case, so a wall can still be smashed while the flag is set.
        if (PlayerController.isSwitchTriggerInvincible) {
            return;
        }
        if (PlayerController.instance.m_playerType == PlayerType.JumpEmission) return;
        if (ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).IsEquipShield) {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShieldCrash, true);
            return;
        }
        // Cleared after the shield check but before the None check, as in the other obstacles.
        ReflexController.isReflexListen = false;
        if (PlayerController.instance.m_playerType == PlayerType.None) return;

        bool isRocketEnd = false;
        // RocketExit, RocketReady and RocketStay all count as hitting the wall while in the
        // rocket.
        if (ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketExit ||
           ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketReady ||
           ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_playerType == PlayerType.RocketStay)
        {
            isRocketEnd = true;
        }

        if (isRocketEnd) {
            // Effect_Boom is spawned on the player, Effect_weiyan is returned to the pool and
            // main_Rocket is hidden.
            PoolManager.instance.poolEffect.DoSpawn("Effect_Boom", ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.transform);
            PoolManager.instance.poolEffect.DoDeSpawn(ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.Effect_weiyan);
            ViewTools.setGameObjectActive(ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.main_Rocket, false);

            // The player's element index is taken from the parent MapElement before
            // OnRoleDeathByWall runs. GetComponentInParent must find a MapElement here, or this
            // line throws.
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.GetPlayerController.m_currentElementIndex = GetComponentInParent<MapElement>().m_Index;
            ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.OnRoleDeathByWall(this);
        }

        // The respawn screen is requested in both the rocket and the normal case.
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.ShowRespawn(PlayerType.DEATH);
        //友盟事件
        if (PlayerController.instance.currLevel != null) { 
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
        // In the rocket case the crash-over event waits one second in YieldTriggerOverEvent;
        // otherwise it is sent immediately.
        if (!isRocketEnd)
        {
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OVERTYPE, OverType.CRASH_OVER));
        }
        else
        {
            StartCoroutine(YieldTriggerOverEvent());
        }
    }

    /// <summary>
    /// The coroutine runs on this wall, so disabling the wall within that second stops it and the
    /// event is not sent.
    /// </summary>
    IEnumerator YieldTriggerOverEvent() {
        yield return new WaitForSeconds(1);
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_OVERTYPE, OverType.CRASH_OVER));
    }
}
