/*
 * Preloads sounds, prefabs, effects, UI windows, obstacle and cannon components and every map JSON
 * before the game state starts. startLoad fills dicResourcesPath with pairs of path and load type,
 * copies its keys into listPath and calls load. load starts one LoadManager.LoadAsync for the
 * entry at loadIndex. Each completion lands in onLoadComplete, which advances loadIndex, updates
 * the progress label, pools map TextAssets in PoolMapJson.dicMapJson and requests the next entry.
 * Assets therefore load strictly one after another. After the last one, the GAME state is
 * activated and the loader hides itself.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;
using Object = UnityEngine.Object;
using System.IO;
using System;

/// <summary>
/// lblProgress must be assigned in the scene, because every completed load writes its text.
/// </summary>
public class Loading : MonoBehaviour {

    /// <summary>
    /// Index into listPath of the asset being loaded; it is also the count of loads completed so
    /// far.
    /// </summary>
    private int loadIndex;

    public UILabel lblProgress;

    /// <summary>
    /// Maps each resource path to the type it is loaded as. Setting by indexer means a repeated
    /// path keeps only its last type and is loaded once.
    /// </summary>
    Dictionary<string, Type> dicResourcesPath = new Dictionary<string, Type>();
    /// <summary>
    /// Ordered copy of the dictionary keys, so load and onLoadComplete can address entries by
    /// position.
    /// </summary>
    List<string> listPath = new List<string>();

	/// <summary>
	/// Loading begins as soon as the component starts, and there is no other entry point in this
	/// class.
	/// </summary>
	void Start () {
        startLoad();
	}

    void startLoad()
    {
        // Resets the counter so the first request is for listPath[0].
        loadIndex = 0;

        string soundFolder = "PackFolder/Sound/";
        string cannonFolder = "Prefabs/GamePre/GameCannon/";
        string otherFolder = "Prefabs/GamePre/OtherObj/";
        string obsFolder = "Prefabs/GamePre/GameObs/";
        string roleFolder = "Prefabs/GamePre/GameRole/";
        // The effect folder comes from CommonDefine, unlike the literal folder strings above.
        string effectFolder = CommonDefine.ResourcesPath_Effect;
        string windowFolder = "Prefabs/UIWindow/";

        //音效
        dicResourcesPath["PackFolder/Sound/BackGroundMusic"] = typeof(AudioClip);
        // Keys are a folder prefix plus an asset name with no file extension.
        dicResourcesPath[soundFolder + "JiangJin"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "anniu"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "goumai_baoshi_02"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "card_fly_in_06"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "chest_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "chest_loop_02"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "unlock_box"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "SiWang_Judy_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "SiWang_Kowalski_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "SiWang_Marmot_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "SiWang_Panda_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "SiWang_Seadog_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Dush_button_1"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Dush_button_2"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Dush_Report_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Dush_Respawn_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Dush_JieSuo_Role"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "JieShu1"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "JieShu2"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "get_sound_card_comon_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "get_sound_card_gems_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "get_sound_card_gold_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "get_sound_card_rare_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "get_jinbi_04"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "gold_chest_open_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "golden_chest_land_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "grab_card_01"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "huge_magical_chest_tap_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "huge_magical_land_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "iron_chest_land_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "iron_chest_open_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "unLockFail"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "legendary_arena_jingle_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "legendary_available_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "legendary_available_02_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "caidan_swipe_09"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Newbestgaizhang_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "NewBestWave_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "guocheng"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "kaishi"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "tap_coins_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "target_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "wooden_chest_land_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "wooden_chest_open_01_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "sliderSelectRole"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "jinbi1"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "libaoshousuo_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "muxiangsui2_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "CannonLaunch1"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "CannonLaunch2"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "CannonLaunch3"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Fail"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "die"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "zhuangji_sound"] = typeof(AudioClip);
        // Paths repeated in this list, such as chest_sound, JieShu1, Dush_button_1 and JiangJin,
        // overwrite their earlier entry with the same type and add no second load.
        dicResourcesPath[soundFolder + "chest_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "LeagueMatchshengji"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "LeagueMatchbaoji"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "LeagueMatchjiangji"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "zhisheng_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "JieShu1"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "tap_gems_02_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Dush_button_1"] = typeof(AudioClip);

        dicResourcesPath[soundFolder + "LoopBackGroundMusic_0"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "Jelly_mixdown_sound"] = typeof(AudioClip);
        dicResourcesPath[soundFolder + "JiangJin"] = typeof(AudioClip);
        
        //GameObject
        dicResourcesPath[cannonFolder + "CannonAim"] = typeof(GameObject);

        dicResourcesPath[otherFolder + "arrow"] = typeof(GameObject);
        dicResourcesPath[otherFolder + "BackGround"] = typeof(GameObject);
        dicResourcesPath[otherFolder + "BackGround02"] = typeof(GameObject);
        dicResourcesPath[otherFolder + "CameraBackGround"] = typeof(GameObject);
        dicResourcesPath[otherFolder + "DirectionalLight"] = typeof(GameObject);
        dicResourcesPath[otherFolder + "ice"] = typeof(GameObject);
        // This CannonAim is a separate path under the other-objects folder and stays a GameObject
        // load.
        dicResourcesPath[otherFolder + "CannonAim"] = typeof(GameObject);

        dicResourcesPath[cannonFolder + "CannonAimAndMobile1"] = typeof(GameObject);
        dicResourcesPath[cannonFolder + "CannonAimAndMobile2"] = typeof(GameObject);
        dicResourcesPath[cannonFolder + "CannonAimAndMobile3"] = typeof(GameObject);
        dicResourcesPath[cannonFolder + "CannonFixed"] = typeof(GameObject);
        dicResourcesPath[cannonFolder + "CannonMobile1"] = typeof(GameObject);
        dicResourcesPath[cannonFolder + "CannonMobile2"] = typeof(GameObject);
        dicResourcesPath[cannonFolder + "CannonMobile3"] = typeof(GameObject);
        dicResourcesPath[cannonFolder + "CannonStill"] = typeof(GameObject);

        dicResourcesPath[obsFolder + "candestroy"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "Gold"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "ObstacleAim1"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "ObstacleAim2"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "ObstacleWall1"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "ObstacleWall2"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "ObstacleWall3"] = typeof(GameObject);

        // BackGround is already in the map with the same type, so this line changes nothing.
        dicResourcesPath[otherFolder + "BackGround"] = typeof(GameObject);

        dicResourcesPath[roleFolder + "GameRolePrefab1"] = typeof(GameObject);
        dicResourcesPath[roleFolder + "GameRolePrefab2"] = typeof(GameObject);
        dicResourcesPath[roleFolder + "GameRolePrefab3"] = typeof(GameObject);
        dicResourcesPath[roleFolder + "GameRolePrefab4"] = typeof(GameObject);
        dicResourcesPath[roleFolder + "GameRolePrefab5"] = typeof(GameObject);

        dicResourcesPath[effectFolder + "Effect_Role"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Boom"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Box01"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Cannon"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Gold"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_paokou_New"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Shield01"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Shield02"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Shield03"] = typeof(GameObject);
        // The names of the three shield stages come from CommonDefine constants rather than
        // literals.
        dicResourcesPath[effectFolder + CommonDefine.Effect_Shield_Start] = typeof(GameObject);
        dicResourcesPath[effectFolder + CommonDefine.Effect_Shield_Loop] = typeof(GameObject);
        dicResourcesPath[effectFolder + CommonDefine.Effect_Shield_End] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_TakeOff"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Jet03"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Appear"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_StarsBoom"] = typeof(GameObject);
        dicResourcesPath[effectFolder + "Effect_Teleporting"] = typeof(GameObject);

        // string.Format gives the same result as the + form above, for example the window folder
        // followed by UIEndUIView.
        dicResourcesPath[string.Format("{0}{1}", windowFolder, "UIEndUIView")] = typeof(GameObject);
        dicResourcesPath[string.Format("{0}{1}", windowFolder, "UIGradeUIView")] = typeof(GameObject);
        dicResourcesPath[string.Format("{0}{1}", windowFolder, "UIMainUIView")] = typeof(GameObject);
        dicResourcesPath[string.Format("{0}{1}", windowFolder, "UIOpitionUIView")] = typeof(GameObject);
        dicResourcesPath[string.Format("{0}{1}", windowFolder, "UIPlayUIView")] = typeof(GameObject);
        dicResourcesPath[string.Format("{0}{1}", windowFolder, "UIRoleLockUIView")] = typeof(GameObject);
        dicResourcesPath[string.Format("{0}{1}", windowFolder, "UIScoreUIView")] = typeof(GameObject);
        dicResourcesPath[string.Format("{0}{1}", windowFolder, "UIShareUIView")] = typeof(GameObject);

        // Later assignments win, so these cannon prefabs load as ZSBoomAbstract instead of
        // GameObject. CannonFixed is set to GameObject again and keeps that type.
        dicResourcesPath[cannonFolder + "CannonAim"] = typeof(ZSBoomAbstract);
        dicResourcesPath[cannonFolder + "CannonAimAndMobile1"] = typeof(ZSBoomAbstract);
        dicResourcesPath[cannonFolder + "CannonAimAndMobile2"] = typeof(ZSBoomAbstract);
        dicResourcesPath[cannonFolder + "CannonAimAndMobile3"] = typeof(ZSBoomAbstract);
        dicResourcesPath[cannonFolder + "CannonFixed"] = typeof(GameObject);
        dicResourcesPath[cannonFolder + "CannonMobile1"] = typeof(ZSBoomAbstract);
        dicResourcesPath[cannonFolder + "CannonMobile2"] = typeof(ZSBoomAbstract);
        dicResourcesPath[cannonFolder + "CannonMobile3"] = typeof(ZSBoomAbstract);
        dicResourcesPath[cannonFolder + "CannonStill"] = typeof(ZSBoomAbstract);

        // Obstacle prefabs become ObstacleBase loads. Gold_1, Gold_2 and ObstacleReflex appear
        // only here, and the Prop_ entries stay GameObject loads.
        dicResourcesPath[obsFolder + "candestroy"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "Gold"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "Gold_1"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "Gold_2"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "ObstacleAim1"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "ObstacleAim2"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "ObstacleReflex"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "ObstacleWall1"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "ObstacleWall2"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "ObstacleWall3"] = typeof(ObstacleBase);
        dicResourcesPath[obsFolder + "Prop_doubleScore"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "Prop_doubleStar"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "Prop_shiled"] = typeof(GameObject);
        dicResourcesPath[obsFolder + "Prop_sprint"] = typeof(GameObject);

        // a built player has no project folder: the map pieces are listed from Resources
        List<string> mapJsonPaths = new List<string>(Array.ConvertAll(Resources.LoadAll<TextAsset>("MapJsonFile"), t => CommonDefine.ResourcesPath_MapJson + t.name));

        // Each map path is typed TextAsset, which routes it to the TextAsset branch of load and
        // makes onLoadComplete put it in the map pool.
        for(int i = 0 ; i < mapJsonPaths.Count ; i++)
        {
            dicResourcesPath[mapJsonPaths[i]] = typeof(TextAsset);
        }

        // listPath must be filled before load runs, because load reads it by loadIndex. Its order
        // is the order in which assets are requested.
        listPath = dicResourcesPath.Keys.KToList();
        load();
    }

    /// <summary>
    /// Walks a directory recursively and returns map JSON resource paths. It skips .meta files,
    /// keeps other names only if they contain .json, cuts each name at its first .json and prefixes
    /// it with ResourcesPath_MapJson. For example, level_01.json gives the prefix plus level_01,
    /// and a.json.bak gives the prefix plus a. A missing directory returns an empty list.
    /// </summary>
    List<string> GetFile(string fullPath)
    {
        
        List<string> result = new List<string>();

        if (Directory.Exists(fullPath))
        {
            DirectoryInfo TheFolder = new DirectoryInfo(fullPath);

            // AllDirectories includes every subfolder, so same-named files in different folders
            // produce the same path twice.
            FileInfo[] allFile = TheFolder.GetFiles("*", SearchOption.AllDirectories);

            for (int i = 0; i < allFile.Length; i++)
            {
                if (allFile[i].Name.EndsWith(".meta"))
                {
                    continue;
                }

                int jsonSubIndex = allFile[i].Name.IndexOf(".json");
                if (jsonSubIndex < 0)
                {
                    continue;
                }

                string resultFileName = allFile[i].Name.Substring(0, jsonSubIndex);
                result.Add(CommonDefine.ResourcesPath_MapJson + resultFileName);
            }

        }

        return result;
    }

    /// <summary>
    /// Completion callback for every request. It must run once per request, because each call both
    /// counts one asset and triggers the next load.
    /// </summary>
    private void onLoadComplete(string path, Object asset)
    {
        loadIndex++;
        // Progress runs from 50 to 100 percent over this loader's assets. With 30 of 120 done,
        // 30/120 × 50 = 12.5, truncated to 12, so the label shows 62%.
        lblProgress.text = (50 + (int)(((float)loadIndex / listPath.Count) * 50f)) + "%";

        // Only TextAssets, which here are always the map JSON entries, are pooled; every other
        // asset is just counted.
        if(asset is TextAsset)
        {
            // The pool key is the path minus its first 12 characters, so a 20-character path
            // yields its last 8 characters.
            string key = path.Substring(12, path.Length - 12);

            // Setting by indexer replaces any TextAsset already stored under the same key.
            PoolMapJson.dicMapJson[key] = asset as TextAsset;
        }

        // Fewer completions than listPath.Count means more remain, so the next entry is requested
        // from inside this callback.
        if(loadIndex < listPath.Count)
        {
            load();
        }
        else
        {
            // Once every asset is loaded, the GAME state is activated before the loader object is
            // deactivated.
            ZEntity<GameApp>.GetEntity().ActiveState(StateNames.GAME);
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the asynchronous load for listPath[loadIndex], using the generic type that matches
    /// its dictionary value. Every type put into the dictionary has a branch here, so each call
    /// issues one request.
    /// </summary>
    void load()
    {
        if (dicResourcesPath[listPath[loadIndex]] == typeof(GameObject))
        {
            LoadManager.LoadAsync<GameObject>(listPath[loadIndex], new ResLoadFinish(onLoadComplete));
        }
        else if(dicResourcesPath[listPath[loadIndex]] == typeof(AudioClip))
        {
            LoadManager.LoadAsync<AudioClip>(listPath[loadIndex], new ResLoadFinish(onLoadComplete));
        }
        else if(dicResourcesPath[listPath[loadIndex]] == typeof(ObstacleBase))
        {
            LoadManager.LoadAsync<ObstacleBase>(listPath[loadIndex], new ResLoadFinish(onLoadComplete));
        }
        else if (dicResourcesPath[listPath[loadIndex]] == typeof(ZSBoomAbstract))
        {
            LoadManager.LoadAsync<ZSBoomAbstract>(listPath[loadIndex], new ResLoadFinish(onLoadComplete));
        }
        else if(dicResourcesPath[listPath[loadIndex]] == typeof(TextAsset))
        {
            LoadManager.LoadAsync<TextAsset>(listPath[loadIndex], new ResLoadFinish(onLoadComplete));
        }
        
    }
}
