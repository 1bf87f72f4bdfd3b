using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using LocalModels;
using UnityEngine;

/// <summary>
/// Builds and holds the map: MapElement pieces stacked upwards under this object, each made from
/// a map JSON of PoolMapJson. A level (On_CreateLevelMap) stacks the current level's start, map
/// and end pieces; endless mode stacks the pieces of the Cannon_wave groups and adds waves while
/// the role climbs. Map JSON: {"height": h, "elements": [element, ...]} with each element
/// {"type": ElementObjectType name, "model": prefab name, "index": m_index, "position": [x,y,z],
/// "rotation": [x,y,z], "scale": [x,y,z], "tweenPosition"/"tweenRotation"/"tweenScale": the
/// element's Write... JSON or "", "children": [element, ...] for a Group}.
/// </summary>
public class SceneController : MonoBehaviour
{
    public static SceneController instance;

    /// <summary>
    /// Height of the built level; PlayerDistance reports the death height in levels.
    /// </summary>
    public float levelMeters = 100;

    private List<MapElement> m_maps = new List<MapElement>();
    private int m_mapCount;
    private float m_top;
    private bool m_isNewLevelMap;
    private float m_levelEndY;
    private int m_waveIndex;
    private bool m_isSimpleWave;

    void Awake()
    {
        instance = this;
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_CreateLevelMap, On_CreateLevelMap);
    }

    void Update()
    {
        PlayerController role = PlayerController.instance;
        if (role == null || role.m_playerType == PlayerType.DEATH)
        {
            return;
        }
        ZGameController controller = ModuleManager.GetGameController;
        if (controller.m_mathchType == MatchType.Level)
        {
            if (m_levelEndY > 0 && !m_isNewLevelMap && role.transform.position.y >= m_levelEndY)
            {
                m_levelEndY = 0;
                controller.OnLevelEnd();
            }
        }
        else if (role.transform.position.y > m_top - 20)
        {
            AddWave();
        }
    }

    void On_CreateLevelMap(object mValue)
    {
        ModuleManager.GetGameController.m_mathchType = MatchType.Level;
        LevelDataElement level = ModuleManager.GetLevelDataModule().GetCurrentLevelElement();
        ClearMap();
        AddMaps(level.GetStartLevels());
        AddMaps(level.GetLevels());
        AddMaps(level.GetEndLevels());
        levelMeters = m_top;
        m_levelEndY = GetComponentInChildren<ObstacleTriggerLevelEnding>().transform.position.y;
        m_isNewLevelMap = true;
    }

    /// <summary>
    /// True once after On_CreateLevelMap: the run that starts now plays that level.
    /// </summary>
    public bool TakeLevelMap()
    {
        bool isNew = m_isNewLevelMap;
        m_isNewLevelMap = false;
        return isNew;
    }

    public void CreateInfiniteMap()
    {
        ClearMap();
        m_levelEndY = 0;
        m_waveIndex = 0;
        m_isSimpleWave = ModuleManager.GetGameDataModule().isReadSimpleWave();
        AddWave();
        AddWave();
        levelMeters = m_top;
    }

    /// <summary>
    /// Adds the pieces of the next wave; past the last wave row the last one repeats.
    /// </summary>
    void AddWave()
    {
        m_waveIndex++;
        ReadExcelDataModule excel = ModuleManager.GetExcelDataModule();
        List<string> groups;
        if (m_isSimpleWave)
        {
            int count = ZEntity<LocalModelManager>.GetEntity().GetCannon_wave2ModelInstance().GetAllElements().Count;
            groups = excel.getGroupIdList(excel.getWave2ById(Mathf.Min(m_waveIndex, count)));
        }
        else
        {
            groups = excel.getGroupIdList(excel.getWaveById(m_waveIndex));
        }
        AddMaps(groups.ToArray());
    }

    /// <summary>
    /// Removes the previous run: its role (which may sit in a cannon of the map) and the pieces.
    /// </summary>
    void ClearMap()
    {
        if (PlayerController.instance != null)
        {
            // Off at once: a role that flew off the end of a level must not count height this frame.
            PlayerController.instance.gameObject.SetActive(false);
            PlayerController.instance.DestroyLocal();
        }
        for (int i = 0; i < m_maps.Count; i++)
        {
            RemoveMap(m_maps[i]);
        }
        m_maps.Clear();
        m_mapCount = 0;
        m_top = 0;
    }

    void RemoveMap(MapElement map)
    {
        ElementObject[] elements = map.GetComponentsInChildren<ElementObject>(true);
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].OnRecovery();
        }
        // Taken out at once, so the cannons of the new map are the only ones found this frame.
        map.transform.parent = null;
        Destroy(map.gameObject);
    }

    void AddMaps(string[] names)
    {
        for (int i = 0; i < names.Length; i++)
        {
            AddMap(names[i]);
        }
    }

    void AddMap(string name)
    {
        JsonData data = JsonMapper.ToObject(PoolMapJson.dicMapJson[name].text);
        MapElement map = new GameObject(name).AddComponent<MapElement>();
        map.m_Index = m_mapCount++;
        map.transform.parent = transform;
        map.transform.localPosition = new Vector3(0, m_top, 0);
        CreateElements(data["elements"], map.transform);
        m_top += ToFloat(data["height"]);
        m_maps.Add(map);
    }

    void CreateElements(JsonData list, Transform parent)
    {
        for (int i = 0; i < list.Count; i++)
        {
            JsonData item = list[i];
            ElementObjectType type = (ElementObjectType)Enum.Parse(typeof(ElementObjectType), (string)item["type"]);
            string model = (string)item["model"];
            ElementObject element;
            if (type == ElementObjectType.Group)
            {
                element = new GameObject(model).AddComponent<GroupBase>();
            }
            else
            {
                string folder = type == ElementObjectType.Cannon ? "Prefabs/GamePre/GameCannon/" : "Prefabs/GamePre/GameObs/";
                element = Instantiate(LoadManager.Load<ElementObject>(folder + model));
                element.name = model;
            }
            element.transform.parent = parent;
            element.transform.localPosition = ToVector3(item["position"]);
            element.transform.localEulerAngles = ToVector3(item["rotation"]);
            element.transform.localScale = ToVector3(item["scale"]);
            element.m_index = (int)item["index"];
            element.OnReset();

            ElementData position = ReadData(item, "tweenPosition");
            if (position != null)
            {
                TweenPosition tween = element.gameObject.AddComponent<TweenPosition>();
                tween.from = position.from;
                tween.to = position.to;
                SetTween(tween, position);
            }
            ElementData rotation = ReadData(item, "tweenRotation");
            if (rotation != null)
            {
                TweenRotation tween = element.gameObject.AddComponent<TweenRotation>();
                tween.from = rotation.from;
                tween.to = rotation.to;
                SetTween(tween, rotation);
            }
            ElementData scale = ReadData(item, "tweenScale");
            if (scale != null)
            {
                TweenScale tween = element.gameObject.AddComponent<TweenScale>();
                tween.from = scale.from;
                tween.to = scale.to;
                SetTween(tween, scale);
            }

            if (type == ElementObjectType.Group)
            {
                CreateElements(item["children"], element.transform);
            }
        }
    }

    /// <summary>
    /// Reads an ElementData written by JsonUtility.ToJson; the curve stays the tween's own.
    /// </summary>
    ElementData ReadData(JsonData item, string key)
    {
        string text = (string)item[key];
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        JsonData json = JsonMapper.ToObject(text);
        ElementData data = new ElementData();
        data.from = new Vector3(ToFloat(json["from"]["x"]), ToFloat(json["from"]["y"]), ToFloat(json["from"]["z"]));
        data.to = new Vector3(ToFloat(json["to"]["x"]), ToFloat(json["to"]["y"]), ToFloat(json["to"]["z"]));
        data.delay = ToFloat(json["delay"]);
        data.time = ToFloat(json["time"]);
        data.style = (UITweener.Style)(int)json["style"];
        data.GroupIndex = (int)json["GroupIndex"];
        return data;
    }

    void SetTween(UITweener tween, ElementData data)
    {
        tween.delay = data.delay;
        tween.duration = data.time;
        tween.style = data.style;
        tween.triggerGroup = data.GroupIndex;
    }

    static float ToFloat(JsonData value)
    {
        return float.Parse(value.ToJson(), CultureInfo.InvariantCulture);
    }

    static Vector3 ToVector3(JsonData value)
    {
        return new Vector3(ToFloat(value[0]), ToFloat(value[1]), ToFloat(value[2]));
    }

    /// <summary>
    /// In endless mode the pieces more than two below the role's piece are removed.
    /// </summary>
    public int AdjustMapIndex(int index)
    {
        if (ModuleManager.GetGameController.m_mathchType == MatchType.Infinite)
        {
            while (m_maps[0].m_Index < index - 2)
            {
                RemoveMap(m_maps[0]);
                m_maps.RemoveAt(0);
            }
        }
        return index;
    }

    public ZSBoomAbstract FindBottomCannon()
    {
        ZSBoomAbstract[] cannons = GetComponentsInChildren<ZSBoomAbstract>();
        ZSBoomAbstract bottom = cannons[0];
        for (int i = 1; i < cannons.Length; i++)
        {
            if (cannons[i].transform.position.y < bottom.transform.position.y)
            {
                bottom = cannons[i];
            }
        }
        return bottom;
    }

    /// <summary>
    /// The nearest active cannon above the height y.
    /// </summary>
    public ZSBoomAbstract FindCannonAbove(float y)
    {
        ZSBoomAbstract[] cannons = GetComponentsInChildren<ZSBoomAbstract>();
        ZSBoomAbstract next = null;
        for (int i = 0; i < cannons.Length; i++)
        {
            float cannonY = cannons[i].transform.position.y;
            if (cannonY > y && (next == null || cannonY < next.transform.position.y))
            {
                next = cannons[i];
            }
        }
        return next;
    }

    public MapElement GetNextMap(MapElement map)
    {
        return m_maps.Find(it => it.m_Index == map.m_Index + 1);
    }

    /// <summary>
    /// The sprint is over: the role is taken by the next cannon above it.
    /// </summary>
    public void OnCloseSprint()
    {
        PlayerController.instance.SetCurrentCannonBase(FindCannonAbove(PlayerController.instance.transform.position.y));
    }

    /// <summary>
    /// A respawned role climbs as a rocket at full speed until the next cannon is less than 4
    /// above it; then it leaves the rocket (which slows down over about 3.3) and lands there.
    /// </summary>
    public System.Collections.IEnumerator YieldRespawnRocketExit()
    {
        PlayerController role = PlayerController.instance;
        while (role.m_playerType != PlayerType.RocketStay && role.m_playerType != PlayerType.DEATH)
        {
            yield return null;
        }
        while (role.m_playerType == PlayerType.RocketStay)
        {
            ZSBoomAbstract next = FindCannonAbove(role.transform.position.y);
            if (next != null && next.transform.position.y - role.transform.position.y < 4)
            {
                ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_PLAYERTYPE, PlayerType.RocketExit));
            }
            yield return null;
        }
    }
}
