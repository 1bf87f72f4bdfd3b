/*
 * Static helpers for the UI views: spending currency and granting awards, icon and text lookups,
 * NGUI color markup, pooled effect spawning, coroutine tweens of labels, sprites and widgets, and
 * openers for popup views. Several openers hand data to a view through a static field that is
 * written just before ZViewSystemManager opens that view, so the field must be set first. The
 * alpha and fill tweens keep per-sprite counters in static dictionaries, so a newer tween on the
 * same sprite can stop an older one. DoAward feeds most award types into DoConsumption, which
 * checks balances and raises refresh events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using LocalModels.Bean;

public class ViewTools
{
    /// <summary>
    /// Counter raised by every ShowSkin and ShowSkin13 call and used as the forward offset, so each
    /// spawned preview model sits 10 units further forward than the one before; for example, the
    /// third call puts it at z = 30.
    /// </summary>
    static int ShowSkinZ = 0;
    public const bool isTestInternetNotReach = false;

    /// <summary>
    /// Gathers every material of every active Renderer on the object and its children, in renderer
    /// order. Renderer.materials yields per-renderer instances, so changing them affects only these
    /// objects. Inactive children are skipped because GetComponentsInChildren is called without
    /// includeInactive.
    /// </summary>
    public static List<Material> GetMaterialsByTargetEffect(GameObject gameObj)
    {
        List<Material> mMaterials = new List<Material>();
        Renderer[] mRenders = gameObj.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < mRenders.Length; i++)
        {
            Material[] mMats = mRenders[i].materials;
            for (int j = 0; j < mMats.Length; j++)
            {
                mMaterials.Add(mMats[j]);
            }
        }
        return mMaterials;
    }

    //采集所有对象
    public static Dictionary<string, GameObject> collectAllGameObjects(GameObject rootGameObject)
    {
        // Keys are object names and the root is included; collectAllGameObject decides how
        // repeated names resolve.
        Dictionary<string, GameObject> gameObjectMap = new Dictionary<string, GameObject>();
        collectAllGameObject(gameObjectMap, rootGameObject);
        return gameObjectMap;
    }

    /// <summary>
    /// Walks depth-first, parent before children, in child index order. When a name repeats, the
    /// object visited later replaces the earlier entry, so lookups by name are reliable only for
    /// names that are unique under the root.
    /// </summary>
    private static void collectAllGameObject(Dictionary<string, GameObject> objectMap,GameObject gameObject)
    {
        if(objectMap.ContainsKey(gameObject.name))
        {
            objectMap[gameObject.name] = gameObject;
        }
        else
        {
            objectMap.Add(gameObject.name, gameObject);
        }
        for(int i=0;i<gameObject.transform.childCount;i++)
        {
            collectAllGameObject(objectMap,gameObject.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 添加事件
    /// </summary>
    public static void subscribeButtonEvent(GameObject gameObject, EventDelegate eventDelegate)
    {     
        // Requires a UIButton on the object: without one, GetComponent returns null and the Add
        // call throws. The delegate is appended, so repeated calls stack handlers.
        UIButton btn = gameObject.GetComponent<UIButton>();
        btn.onClick.Add(eventDelegate);
    }

    /// <summary>
    /// Applies the layer to every descendant, depth-first, but leaves obj itself on its current
    /// layer. NameToLayer is looked up again for each child.
    /// </summary>
    public static void setGameObjectLayer(GameObject obj, string layer)
    {
        foreach (Transform child in obj.transform)
        {
            child.gameObject.layer = LayerMask.NameToLayer(layer);
            setGameObjectLayer(child.gameObject, layer);
        }
    }

    /// <summary>
    /// Adds mValue to the chosen balance (negative to spend, positive to grant) and reports through
    /// mCallBack whether the result stays at or above zero. Example: with 30 stars and mValue -50
    /// the result is -20, so no event is sent and the callback gets false. The Role case, and any
    /// currency type with no case here, leave the flag false.
    /// </summary>
    public static void DoConsumption(int mValue, CurrencyType mType,System.Action<bool> mCallBack = null,int mSubType = 0)
    {
        bool mIsenough = false;
        int balanceAfter = 0;

        switch (mType)
        {
            case CurrencyType.star:
                // For stars the new total is only broadcast through the CC_REFRESH_STARCOUNT
                // event; StarCount itself is not written in this method.
                balanceAfter = GetGameDataModule().StarCount;
                balanceAfter += mValue;
                mIsenough = balanceAfter >= 0;
                if (mIsenough)
                {
                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_STARCOUNT, balanceAfter));
                }
                break;
            case CurrencyType.Rolepiece:
                // The role data module checks and deducts the pieces of role mSubType itself and
                // returns the sufficiency flag.
                mIsenough = ModuleManager.GetRoleDataModule().ConsumptionPiece(mSubType, mValue);
                break;
            case CurrencyType.Role:
                // Granting a role: a role that is already unlocked gets its configured pieceNum in
                // pieces instead. The flag stays false, so a callback would receive false.
                RoleDataElement mGameRole = ModuleManager.GetRoleDataModule().GetRoleAsID(mSubType);
                if (mGameRole.IsUnLock)
                {
                    mGameRole.AddPiece(mGameRole.roleData.pieceNum);
                }
                else
                {
                    mGameRole.DoUnlock_Role();
                }
                break;
            case CurrencyType.Diamonds:
                // Diamonds are checked against GetDiamond, and only a non-negative result changes
                // them through ChangeDiamond before the refresh event carries the new total.
                balanceAfter = GetGameDataModule().GetDiamond();
                balanceAfter += mValue;
                mIsenough = balanceAfter >= 0;
                if (mIsenough)
                {
                    GetGameDataModule().ChangeDiamond(mValue);
                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_Refresh_DiamondCount, balanceAfter));
                }
                break;
        }
        // The callback runs synchronously after the switch, including when the balance was
        // insufficient.
        if (mCallBack != null)
        {
            mCallBack(mIsenough);
        }
    }
    /// <summary>
    /// Read-only counterpart of the DoConsumption check: the same arithmetic, with no change and no
    /// events. Only star and Rolepiece are handled, and every other type returns false. For pieces,
    /// a missing role also gives false; a role with 4 pieces and mValue -5 gives -1, so false.
    /// </summary>
    public static bool IsenoughConsumption(CurrencyType mType, int mValue,int mSubType = 0)
    {
        bool mIsenough = false;
        int balanceAfter = 0;

        switch (mType)
        {
            case CurrencyType.star:
                balanceAfter = GetGameDataModule().StarCount;
                balanceAfter += mValue;
                mIsenough = balanceAfter >= 0;
                break;
            case CurrencyType.Rolepiece:
                RoleDataElement mRole = ModuleManager.GetRoleDataModule().GetRoleAsID(mSubType);
                mIsenough = mRole != null && mRole.PieceNum + mValue >= 0;
                break;
        }
        return mIsenough;
    }

    /// <summary>
    /// Grants a reward. Currency-like types call DoConsumption with the positive amount and no
    /// callback, so its sufficiency result is dropped; other types go straight to their own
    /// modules. Award types with no case do nothing.
    /// </summary>
    public static void DoAward(AwardType mType, int mValue, int mSubType = 0)
    {
        switch (mType)
        {
            case AwardType.Star:
                ViewTools.DoConsumption(mValue, CurrencyType.star);
                break;
            case AwardType.Christmasmoney:
                ViewTools.DoConsumption(mValue, CurrencyType.Christmas);
                break;
            case AwardType.Rolepiece:
                {
                    ViewTools.DoConsumption(mValue, CurrencyType.Rolepiece, null, mSubType);
                }
                break;
            case AwardType.Role:
                {
                    ViewTools.DoConsumption(mValue, CurrencyType.Role, null, mSubType);
                }
                break;
            case AwardType.Skin:
                {
                    // Skins are not granted here; the skin id in mValue is broadcast through
                    // CC_REFRESH_UNLOCKAnyway.
                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_UNLOCKAnyway, mValue));
                }
                break;
            case AwardType.Diamonds:
                {
                    ViewTools.DoConsumption(mValue, CurrencyType.Diamonds);
                }
                break;
            case AwardType.DoubleIntegral:
                {
                    ViewTools.GetGameDataModule().SetDis_Rate(2.0f);
                }
                break;
            case AwardType.RemoveAD:
                {
                    ViewTools.GetGameDataModule().RemoveADSucess();
                }
                break;
            case AwardType.Fatigue:
                {
                    ViewTools.GetGameDataModule().SetFatiguePoint(mValue);
                }
                break;
            case AwardType.Prop:
                {
                    // mSubType carries the prop type as its integer value, and mValue is passed as
                    // the count.
                    PropsDataModule.GetInstance.SetPropCount((PropsDataModule.PropType)mSubType, mValue);
                }
                break;
        }
    }

    /// <summary>
    /// Sprite name for an award type's icon. Types with no mapped name, such as Skin and Shield,
    /// return an empty string, so callers must handle an empty name.
    /// </summary>
    public static string AwardIcon(AwardType mType)
    {
        switch (mType)
        {
            case AwardType.Star:
                return "star2";
            case AwardType.Diamonds:
                return "jineng_zuanshi";
            case AwardType.Christmasmoney:
                break;
            case AwardType.Skin:
                break;
            case AwardType.Tailing:
                break;
            case AwardType.Shield:
                break;
            case AwardType.Rolepiece:
                return "jineng_suipian";
        }
        return string.Empty;
    }

    /// <summary>
    /// Same mapping as AwardIcon except for the star sprite name.
    /// </summary>
    public static string currencyIcon(AwardType mType)
    {
        switch (mType)
        {
            case AwardType.Star:
                return "Stars";
            case AwardType.Diamonds:
                return "jineng_zuanshi";
            case AwardType.Christmasmoney:
                break;
            case AwardType.Skin:
                break;
            case AwardType.Tailing:
                break;
            case AwardType.Shield:
                break;
            case AwardType.Rolepiece:
                return "jineng_suipian";
        }
        return string.Empty;
    }

    public static string GetAwardTypeName(AwardType type)
    {
        // The award enum's integer value is used as the row id in the Reward_Award table; a
        // missing row gives an empty name instead of an exception.
        Reward_Award bean = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetReward_AwardModelInstance().GetElementById((int)type);
        if (bean != null)
            return LanguageManager.GetInfoByID(bean.descIndex);
        return string.Empty;
    }

    /// <summary>
    /// Static counterpart of the view modules' GetGameDataModule; it fetches the GAME data module
    /// from the data system on every call.
    /// </summary>
    public static GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    /// <summary>
    /// Spawns a pooled effect under mPoint, plays its JinBi animation and writes mValue into its
    /// first child label behind an NGUI color tag. The effect needs an Animator and a UILabel among
    /// its children. The callback receives the spawned transform.
    /// </summary>
    public static void SpawnStarEffect(string mEffectName, string mValue, Transform mPoint,System.Action<Transform> mCallBack = null)
    {
        Transform mEffect = PoolManager.instance.poolEffect.DoSpawn(mEffectName, mPoint);

        mEffect.GetComponentInChildren<Animator>().Play("JinBi");
        mEffect.GetComponentInChildren<UILabel>().text = string.Format("{0}{1}", "[ffffff]", mValue);
        if (mCallBack != null)
        {
            mCallBack(mEffect);
        }
    }
    /// <summary>
    /// Same as SpawnStarEffect, but it uses another color tag and resets localPosition to zero.
    /// </summary>
    public static void SpawnStarEffectNon(string mEffectName, string mValue, Transform mPoint, System.Action<Transform> mCallBack = null)
    {
        Transform mEffect = PoolManager.instance.poolEffect.DoSpawn(mEffectName, mPoint);

        mEffect.GetComponentInChildren<Animator>().Play("JinBi");
        mEffect.GetComponentInChildren<UILabel>().text = string.Format("{0}{1}", "[ff2400]", mValue);
        mEffect.localPosition = Vector3.zero;
        if (mCallBack != null)
        {
            mCallBack(mEffect);
        }
    }
    /// <summary>
    /// Like SpawnStarEffectNon with another color tag; it also sets the first child UISprite to
    /// mSpriteName when such a sprite exists.
    /// </summary>
    public static void SpawnStarEffectSpriteName(string mEffectName, string mValue, Transform mPoint,string mSpriteName, System.Action<Transform> mCallBack = null)
    {
        Transform mEffect = PoolManager.instance.poolEffect.DoSpawn(mEffectName, mPoint);

        mEffect.GetComponentInChildren<Animator>().Play("JinBi");
        mEffect.GetComponentInChildren<UILabel>().text = string.Format("{0}{1}", "[10BF53FF]", mValue);

        mEffect.localPosition = Vector3.zero;

        UISprite mSprite = mEffect.GetComponentInChildren<UISprite>();
        if (mSprite != null)
        {
            mSprite.spriteName = mSpriteName;
        }
        if (mCallBack != null)
        {
            mCallBack(mEffect);
        }
    }

    /// <summary>
    /// Splits mFieldReplace at the first occurrence of mFieldFrom, wraps both halves in one NGUI
    /// color tag and puts mFieldTarget between them in a second color; [-] closes each tag.
    /// Example: "Get X now" with X and 5 gives a tagged "Get ", then a tagged 5, then a tagged "
    /// now".
    /// </summary>
    public static string DoReplace(string mFieldReplace, string mFieldFrom, string mFieldTarget)
    {
        string[] strArr = mFieldReplace.Split(new string[] { mFieldFrom }, 2, System.StringSplitOptions.None);
        // When mFieldFrom is absent, Split returns one element. Resizing to two leaves strArr[1]
        // null, which string.Format renders as empty, so the target lands after the whole text.
        // Any later occurrences stay untouched inside the second half.
        System.Array.Resize(ref strArr, 2);
        strArr[0] = string.Format("[656464FF]{0}[-]", strArr[0]);
        strArr[1] = string.Format("[656464FF]{0}[-]", strArr[1]);
        return string.Format("{0}{1}{2}",strArr[0], string.Format("[FF4E00FF]{0}[-]", mFieldTarget), strArr[1]);
    }
    /// <summary>
    /// Identical to DoReplace except that both halves use a different color tag.
    /// </summary>
    public static string DoReplaceNoColor(string mFieldReplace, string mFieldFrom, string mFieldTarget)
    {
        string[] strArr = mFieldReplace.Split(new string[] { mFieldFrom }, 2, System.StringSplitOptions.None);
        System.Array.Resize(ref strArr, 2);
        strArr[0] = string.Format("[ffffff]{0}[-]", strArr[0]);
        strArr[1] = string.Format("[ffffff]{0}[-]", strArr[1]);
        return string.Format("{0}{1}{2}", strArr[0], string.Format("[FF4E00FF]{0}[-]", mFieldTarget), strArr[1]);
    }
    /// <summary>
    /// Ignores null and calls SetActive only when the state actually changes.
    /// </summary>
    public static void setGameObjectActive(GameObject obj, bool mActive)
    {
        if (obj != null && obj.activeSelf != mActive)
        {
            obj.SetActive(mActive);
        }
    }
    /// <summary>
    /// Transform overload of the same guarded toggle.
    /// </summary>
    public static void setGameObjectActive(Transform obj, bool mActive)
    {
        if (obj != null && obj.gameObject.activeSelf != mActive)
        {
            obj.gameObject.SetActive(mActive);
        }
    }


    /// <summary>
    /// Returns true, after showing the localized text with id 1184, only when Unity reports no
    /// reachability at all; any carrier or local network counts as reachable.
    /// </summary>
    public static bool ShowConnectTips()
    {
   
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowPromptText(LanguageManager.GetInfoByID(1184));  
            return true;
        }
        return false;
    }
    public static void ShowPromptText(string text)
    {   
        // The prompt text is handed over through a static field, which is set before OpenView.
        PromptViewModule.content = text;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.PromptUI);
    }

    /// <summary>
    /// Spawns the UI model of gift i from the skin pool and renders it into tex through its
    /// CameraRenderPic. Models are spread downward by index and forward by the running ShowSkinZ
    /// count so previews don't overlap; for example, i = 2 on the third call lands at (0, -30, 30).
    /// </summary>
    public static Transform ShowSkin(int i, UITexture tex, Transform parent, string mAnimation = "idle")
    {
        ShowSkinZ++;
        Transform skinMod = PoolManager.instance.poolSkin.DoSpawn(string.Format("UI{0}",GetGameDataModule().GetGiftDataById(i).RoleModelName), i);

        skinMod.position = Vector3.down * 10 * (i + 1)  + Vector3.forward*10*ShowSkinZ;
        skinMod.GetComponent<CameraRenderPic>().SetTexture(tex,i);
        return skinMod;
    }

    /// <summary>
    /// Same placement and rendering as ShowSkin, but it always spawns the fixed UImainrole13 model.
    /// </summary>
    public static Transform ShowSkin13(int i, UITexture tex, Transform parent, string mAnimation = "idle")
    {
        ShowSkinZ++;
        Transform skinMod = PoolManager.instance.poolSkin.DoSpawn(string.Format("UImainrole13"), i);
        skinMod.position = Vector3.down * 10 * (i + 1) + Vector3.forward * 10 * ShowSkinZ;
        skinMod.GetComponent<CameraRenderPic>().SetTexture(tex, i);
        return skinMod;
    }

    /// <summary>
    /// Maps a ladder result to its icon name from CommonDefine; any other value gives an empty
    /// string.
    /// </summary>
    public static string GetLadderTypeIcon(LadderReportType mType)
    {
        string mValue = string.Empty;
        switch (mType)
        {
            case LadderReportType.Up:
                mValue = CommonDefine.field_LadderType_Up;
                break;
            case LadderReportType.Stay:
                mValue = CommonDefine.field_LadderType_Stay;
                break;
            case LadderReportType.Down:
                mValue = CommonDefine.field_LadderType_Down;
                break;
        }
        return mValue;
    }

    /// <summary>
    /// Loads the box model named in the icon column of box row boxID into the given render-texture
    /// camera, then shows that camera's RenderTex on tex. The returned transform is the camera's,
    /// not a new object.
    /// </summary>
    public static Transform ShowBox(UITexture tex, Transform parent, int boxID, Camera_RenderTex cr)
    {
        string mBoxName = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(boxID).icon;
        cr.LoadBox(Camera_RenderTex.boxPath, mBoxName);
        tex.mainTexture = cr.RenderTex;
        return cr.transform;
    }

    /// <summary>
    /// Turns 1 to 10 into single-character Roman numerals; any other value, including 0 and 11,
    /// returns an empty string.
    /// </summary>
    public static string GetLadderNum(int mValue)
    {
        string mResult = string.Empty;
        switch (mValue)
        {
            case 1: mResult = "Ⅰ";
                break;
            case 2: mResult = "Ⅱ";
                break;
            case 3: mResult = "Ⅲ";
                break;
            case 4: mResult = "Ⅳ";
                break;
            case 5: mResult = "Ⅴ";
                break;
            case 6: mResult = "Ⅵ";
                break;
            case 7: mResult = "Ⅶ";
                break;
            case 8: mResult = "Ⅷ";
                break;
            case 9: mResult = "Ⅸ";
                break;
            case 10: mResult = "Ⅹ";
                break;
        }
        return mResult;
    }

    /// <summary>
    /// 配合ui.link组件,用于限制指定特效飞向指定ui时才会有UI强提示效果,ui死循环setFalg后应重置
    /// </summary>
    static System.Type lastFlyForType;
    /// <summary>
    /// Stores the type in a static field that GetLastFlyForType reads back; it stays set until it
    /// is overwritten.
    /// </summary>
    public static void SetFlyForType(System.Type type)
    {
        lastFlyForType = type;
    }
    public static System.Type GetLastFlyForType()
    {
        return ViewTools.lastFlyForType;
    }

    /// <summary>
    /// 生成飞入效果
    /// </summary>
    public static void CreateFlyEffect(Vector3 start, Vector3 end, FlyEffType type, FlyEffNumType numType = FlyEffNumType.Normal)
    {
        // Only Star and Diamon have prefabs, so any other FlyEffType spawns nothing. The count
        // enum is passed to Load as its integer value.
        switch (type)
        {
            case FlyEffType.Star:
                CloneAndFlyEffect starsFly = CloneObj<CloneAndFlyEffect>("Prefabs/GameEffect/Effect_FlyStars");
                starsFly.Load(start, end, (int)numType, type);
                
                break;
            case FlyEffType.Diamon:
                CloneAndFlyEffect diamondsFly = CloneObj<CloneAndFlyEffect>("Prefabs/GameEffect/Effect_FlyDiamonds");
                diamondsFly.Load(start, end, (int)numType, type);  
                break;
        }
    }

    //读取预设并克隆  返回类型可以按需求自行增加
    public static T1 CloneObj<T1>(string path) where T1 : Object
    {
        // Loads from a Resources folder path and instantiates a copy; if nothing exists at the
        // path, Instantiate receives null and throws.
        T1 prefab = Resources.Load<T1>(path);
        return GameObject.Instantiate(prefab);
    }

    /// <summary>
    /// Per-sprite count of ChangeAlpha fades that have started and not yet finished or given way.
    /// Entries fall back to zero, but nothing here removes them.
    /// </summary>
    static Dictionary<UISprite, int> changeAlphaSpriteDic = new Dictionary<UISprite,int>();
    /// <summary>
    /// Counts the label's number from start to end over time seconds, starting after delayTime
    /// seconds; a null label is ignored. Calls on the same label are not cancelled, so overlapping
    /// runs write over each other.
    /// </summary>
    public static void ShowChangeProcess(UILabel label, float start,float end, float time = 1f, float delayTime = 1f)
    {
        if (label == null)
        {
            return;
        }
        ZCoroutineController.CoroutineInit(ZCoroutineType.ShowChangeProcee, ShowProcess(label, start, end, time, delayTime));
    }

    static IEnumerator ShowProcess(UILabel label, float start, float end, float time, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        float t = 0;
        while(true)
        {
            t += Time.deltaTime;
            // Mathf.Lerp clamps p to 0..1, so the last frame shows exactly (int)end. Example:
            // start 0, end 100, time 1 and 0.5 s elapsed shows 50. With time 0, p is infinite on
            // the first frame and the end value appears at once.
            float p = t / time;
            label.text = ((int)Mathf.Lerp(start, end, p)).ToString();

            if(p >= 1)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Clears the old element and builds a new one. Setting mFrom to null only changes the local
    /// parameter, so callers must store the returned element in place of the old one.
    /// </summary>
    public static TweenElement PlayTweenElement(TweenElement mFrom ,Transform mMain,TweentriggerType mType,int mGroup = 0)
    {
        if (mFrom != null)
        {
            mFrom.DoClear();
            mFrom = null;
        }
        return new TweenElement(mMain, mType, mGroup);
    }
    /// <summary>
    /// Same as PlayTweenElement, but it uses the constructor overload that takes the extra true
    /// flag.
    /// </summary>
    public static TweenElement ResetTweenElement(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            mFrom.DoClear();
            mFrom = null;
        }
        return new TweenElement(mMain, mType, true, mGroup); 
    }
    /// <summary>
    /// For an existing element, returns whatever DoClear with this type and group returns; returns
    /// null when there is no element.
    /// </summary>
    public static TweenElement ClearTweenElement(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            return mFrom.DoClear(mType,mGroup);
        }
        return null;
    }

    /// <summary>
    /// Reuses an existing element by replaying the given type and group, and builds a new element
    /// only when none exists yet.
    /// </summary>
    public static TweenElement PlayTweenElement_Once(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            mFrom.PlayAsType(mType,mGroup);
            return mFrom;
        }
        return new TweenElement(mMain, mType, mGroup);
    }
    /// <summary>
    /// Same reuse pattern; a new element is created with the PlayForward init type.
    /// </summary>
    public static TweenElement PlayForwardAsType(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            mFrom.PlayForwardAsType(mType, mGroup);
            return mFrom;
        }
        return new TweenElement(mMain, mType, TweenElementInitType.PlayForward, mGroup);
    }
    /// <summary>
    /// Same reuse pattern; a new element is created with the Stop init type.
    /// </summary>
    public static TweenElement StopTween(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup = 0)
    {
        if (mFrom != null)
        {
            mFrom.StopTween(mType, mGroup);
            return mFrom;
        }
        return new TweenElement(mMain, mType, TweenElementInitType.Stop, mGroup);
    }

    /// <summary>
    /// Assigns onClick rather than adding to it, so any handler set earlier through UIEventListener
    /// on that object is replaced. obj is captured at this call and passed on every click; a null
    /// ac makes clicks do nothing.
    /// </summary>
    public static void SetBtnFun(GameObject go, System.Action<object> ac, object obj)
    {
        UIEventListener.Get(go).onClick =
            delegate(GameObject g)
            {
                if (ac != null)
                {
                    ac(obj);
                }
                return;
            };
    }

    /// <summary>
    /// Fades sp.alpha from start to end. With isRestart false, the fade starts from the current
    /// alpha and is skipped when alpha already equals end; with true it jumps to start. Each
    /// accepted call adds one to the sprite's counter so that a running fade can see it has been
    /// superseded.
    /// </summary>
    public static void ChangeAlpha(UISprite sp, float start, float end, bool isRestart = true, float time = 1f, float delay = 0f)
    {
        if(sp == null)
        {
            return;
        }
        if (!isRestart && sp.alpha == end)
        {
            return;
        }
        else
        {
            if (!isRestart)
            {
                start = sp.alpha;
            }
            if (changeAlphaSpriteDic.ContainsKey(sp))
            {
                changeAlphaSpriteDic[sp]=changeAlphaSpriteDic[sp]+1;
            }
            else
            {
                changeAlphaSpriteDic[sp] = 1;
            }
        }

        

        ZCoroutineController.CoroutineInit(ZCoroutineType.ChangeAlphaProcess, ChangeAlphaProcess(sp, start, end, time, delay));
    }

    static IEnumerator ChangeAlphaProcess(UISprite sp, float start, float end, float time, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        float t = 0;
        while (true)
        {
            // A count above one means another fade on this sprite is pending. The first fade to
            // reach this check takes one off and stops. Example: fades A then B on one sprite make
            // the count 1, then 2; if A, already looping, reaches the check first, it drops the
            // count to 1 and exits, and B runs to the end and leaves 0.
            if (changeAlphaSpriteDic.ContainsKey(sp) && changeAlphaSpriteDic[sp] > 1)
            {
                changeAlphaSpriteDic[sp] = changeAlphaSpriteDic[sp] - 1;
                yield break;
            }
            t += Time.deltaTime;
            float p = t / time;
            sp.alpha = Mathf.Lerp(start, end, p);
            if (p >= 1)
            {
                break;
            }
            yield return null;
        }
        // A finished fade gives back its count; the entry stays in the dictionary at zero.
        if (changeAlphaSpriteDic.ContainsKey(sp))
        {
            changeAlphaSpriteDic[sp] = changeAlphaSpriteDic[sp] - 1;
        }
    }

    /// <summary>
    /// Same counting scheme as changeAlphaSpriteDic, used for fill tweens.
    /// </summary>
    static Dictionary<UISprite, int> changeFillSpriteDic = new Dictionary<UISprite, int>();

    /// <summary>
    /// Fill-amount version of ChangeAlpha, with the same isRestart and superseding rules.
    /// </summary>
    public static void ChangeFill(UISprite sp, float start, float end, bool isRestart = true, float time = 1f, float delay = 0f)
    {
        if (sp == null)
        {
            return;
        }
        if (!isRestart && sp.fillAmount == end)
        {
            return;
        }
        else
        {
            if (!isRestart)
            {
                start = sp.fillAmount;
            }
            if (changeFillSpriteDic.ContainsKey(sp))
            {
                changeFillSpriteDic[sp] = changeFillSpriteDic[sp] + 1;
            }
            else
            {
                changeFillSpriteDic[sp] = 1;
            }
        }



        ZCoroutineController.CoroutineInit(ZCoroutineType.ChangeFillProcess, ChangeFillProcess(sp, start, end, time, delay));
    }

    static IEnumerator ChangeFillProcess(UISprite sp, float start, float end, float time, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        float t = 0;
        while (true)
        {
            if (changeFillSpriteDic.ContainsKey(sp) && changeFillSpriteDic[sp] > 1)
            {
                changeFillSpriteDic[sp] = changeFillSpriteDic[sp] - 1;
                yield break;
            }
            t += Time.deltaTime;
            float p = t / time;
            sp.fillAmount = Mathf.Lerp(start, end, p);
            if (p >= 1)
            {
                break;
            }
            yield return null;
        }
        if (changeFillSpriteDic.ContainsKey(sp))
        {
            changeFillSpriteDic[sp] = changeFillSpriteDic[sp] - 1;
        }
    }

    /// <summary>
    /// Resizes a widget from start to end. isRestart only controls the early return, which compares
    /// sizes as truncated integers; start is used as given. There is no counter here, so
    /// overlapping calls all keep writing.
    /// </summary>
    public static void ChangeWidget(UIWidget wg, Vector2 start, Vector2 end, bool isRestart = true, float time = 1f, float delay = 0f)
    {
        if (wg == null)
        {
            return;
        }
        if (!isRestart && wg.width == (int)end.x && wg.height == (int)end.y)
        {
            return;
        }

        ZCoroutineController.CoroutineInit(ZCoroutineType.ChangeAlphaProcess, ChangeWidgetProcess(wg, start, end, time, delay));
    }

    static IEnumerator ChangeWidgetProcess(UIWidget wg, Vector2 start, Vector2 end, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        float t = 0;
        while (true)
        {
            t += Time.deltaTime;
            float p = t / time;
            float x = Mathf.Lerp(start.x, end.x, p);
            float y = Mathf.Lerp(start.y, end.y, p);
            // Sizes are truncated every frame; for example, lerping 100 to 201 at p 0.5 gives
            // 150.5, which becomes 150.
            wg.width = (int)x;
            wg.height = (int)y;
            if (p >= 1)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Message for the box window; OpenBoxWindUI sets it and BoxWindowUIViewModule.ViewOpen reads
    /// it.
    /// </summary>
    public static string boxWindowText;

    /// <summary>
    /// The text is stored first because the box window reads it when it opens.
    /// </summary>
    public static void OpenBoxWindUI(string text)
    {
        boxWindowText = text;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.BoxWindowUI);
    }

    /// <summary>
    /// English ordinal suffix for the exact values 1, 2 and 3 only; every other value, including
    /// 11, 21 and 22, gets th.
    /// </summary>
    public static string GetLadderThInfo(int mIndex)
    {
        if (mIndex == 1)
        {
            return "st";
        }
        else if (mIndex == 2)
        {
            return "nd";
        }
        else if (mIndex == 3)
        {
            return "rd";
        }
        return "th";
    }
    /// <summary>
    /// These three helpers forward to the warning view's TipsStartLadder and differ only in the
    /// effect name they pass.
    /// </summary>
    public static void Tips_StarLadder(Ladder_Ladder mLadder, Vector3 mFrom, Vector3 mTo)
    {
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>(ViewNames.WarningViewModule).TipsStartLadder(mLadder, mFrom, mTo, CommonDefine.UIEffect_StartLadder);
    }
    public static void Tips_StarLadder2(Ladder_Ladder mLadder, Vector3 mFrom, Vector3 mTo)
    {
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>(ViewNames.WarningViewModule).TipsStartLadder(mLadder, mFrom, mTo,CommonDefine.UIEffect_StartLadder2);
    }
    public static void Tips_StarLadder_Effect(Ladder_Ladder mLadder, Vector3 mFrom, Vector3 mTo,string mEffectName)
    {
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>(ViewNames.WarningViewModule).TipsStartLadder(mLadder, mFrom, mTo, mEffectName);
    }

    /// <summary>
    /// Forwards to the warning view and returns the transform of the tip it shows.
    /// </summary>
    public static Transform Tips_NormalTxt(string mInfo,bool mAutoClose = true)
    {
        return ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>(ViewNames.WarningViewModule).Tips_NormalTxt(mInfo, mAutoClose);
    }
    public static Transform Tips_NormalTxt_Effect1(string mInfo)
    {
        return ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>(ViewNames.WarningViewModule).UIEffect_TxtTips_Effect1(mInfo);
    }
    /// <summary>
    /// Plays the button sound before handing the step and callback to the warning view.
    /// </summary>
    public static void Ladder_TaskStep(string mField, int mBoard,float mCanClickDelay, System.Action<bool> callBack)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_button_2", 1f);
        ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<WarningViewModule>(ViewNames.WarningViewModule).Ladder_TaskStep(mField, mBoard, mCanClickDelay, callBack);
    }

	/// <summary>
	/// Fetches the rewards for boxID once and passes the same list instance both to
	/// OpenBoxViewModule.rewards and to SaveBoxRewarData.
	/// </summary>
	public static void SaveBoxData(int boxID){
		BoxDataModule m_dm = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
		List<BoxReward> rewards = m_dm.GetBoxReward(boxID);
		OpenBoxViewModule.rewards =rewards;
		m_dm.SaveBoxRewarData(rewards);
	}

    /// <summary>
    /// The save flag and showBoxID are written before OpenView so they hold the new values when the
    /// view opens.
    /// </summary>
    public static void OpenBoxView(bool isSaveData, int boxID)
    {
        OpenBoxViewModule.isSaveReward = isSaveData;
        BoxDataModule m_dm = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        m_dm.showBoxID = boxID;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
    }

    /// <summary>
    /// Level-box variant: the rewards are passed in directly instead of looked up by id, isLevelBox
    /// is set to true, and the icon defaults to baoxiang_4.
    /// </summary>
    public static void OpenLevelBoxView(List<BoxReward> rw,string boxIcon = "baoxiang_4",bool isSaveData = false)
    {
        OpenBoxViewModule.isSaveReward = isSaveData;
        OpenBoxViewModule.isLevelBox = true;
        OpenBoxViewModule.boxIcon = boxIcon;

        OpenBoxViewModule.rewards = rw;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
    }


    
    /// <summary>
    /// Opens the sale tools view only when the homepage gift module allows it, and returns that
    /// decision.
    /// </summary>
    public static bool ShowToolsGift()
    {
        bool canShow = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift).IsCanShowToolsGift();
        if(canShow)
        {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.SaleToolsViewModule);
        }
        return canShow;
    }

    /// <summary>
    /// Treats a missing game controller as normal speed.
    /// </summary>
    public static bool IsNormalSpeed()
    {
        if (ModuleManager.GetGameController == null)
        {
            return true;
        }
        return ModuleManager.GetGameController.IsNormalSpeed();
    }

    /// <summary>
    /// 道具类型是否与Buff类型对应
    /// </summary>
    public static bool PropsAccord(PropsDataModule.PropType propType, BuffType buffType)
    {
        // JumpCannon3 pairs with BuffType.sprint rather than a buff of the same name; props with
        // no case never match.
        switch(propType)
        {
            case PropsDataModule.PropType.JumpCannon1:
                return buffType == BuffType.JumpCannon1;
            case PropsDataModule.PropType.JumpCannon3:
                return buffType == BuffType.sprint;
            case PropsDataModule.PropType.SlowTime:
                return buffType == BuffType.SlowTime;
        }
        return false;
    }

    /// <summary>
    /// Per-prop amount for the video grant: 1 or 2 for the six listed props, 0 for any other.
    /// </summary>
    public static int GetAddPropOnVideo(PropsDataModule.PropType propType)
    {
        switch(propType)
        {
            case PropsDataModule.PropType.Shield:
                return 1;
            case PropsDataModule.PropType.NewCannon:
                return 2;
            case PropsDataModule.PropType.BuffLine:
                return 1;
            case PropsDataModule.PropType.JumpCannon1:
                return 2;
            case PropsDataModule.PropType.JumpCannon3:
                return 1;
            case PropsDataModule.PropType.SlowTime:
                return 2;
        }
        return 0;
    }

    /// <summary>
    /// Localized prop names looked up by language id; unlisted props give an empty string.
    /// </summary>
    public static string GetPropName(PropsDataModule.PropType propType)
    {
        switch(propType)
        {
            case PropsDataModule.PropType.Shield:
                return LanguageManager.GetInfoByID(1203);
            case PropsDataModule.PropType.NewCannon:
                return LanguageManager.GetInfoByID(1205);
            case PropsDataModule.PropType.BuffLine:
                return LanguageManager.GetInfoByID(1207);
            case PropsDataModule.PropType.JumpCannon1:
                return LanguageManager.GetInfoByID(1209);
            case PropsDataModule.PropType.JumpCannon3:
                return LanguageManager.GetInfoByID(1211);
            case PropsDataModule.PropType.SlowTime:
                return LanguageManager.GetInfoByID(1213);
        }
        return string.Empty;
    }

    /// <summary>
    /// Sprite names for the same six props as GetPropName; any other prop gives an empty string.
    /// </summary>
    public static string GetPropIconName(PropsDataModule.PropType propType)
    {
        switch(propType)
        {
            case PropsDataModule.PropType.Shield:
                return "jineng_dun";
            case PropsDataModule.PropType.NewCannon:
                return "jineng_pao";
            case PropsDataModule.PropType.BuffLine:
                return "jineng_fuzhuxian";
            case PropsDataModule.PropType.JumpCannon1:
                return "jineng_congchi";
            case PropsDataModule.PropType.JumpCannon3:
                return "jineng_cong";
            case PropsDataModule.PropType.SlowTime:
                return "jineng_man";
        }
        return string.Empty;
    }

    public static void ShowSalePopUI()
    {
    }
}
