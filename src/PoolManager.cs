using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene object holding three pools: effects, pooled UI items and role skins. A pool instantiates
/// a prefab from its Resources folder on the first spawn of a name and afterwards hands out the
/// despawned instances of that name again.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager instance;

    public Pool poolEffect;
    public Pool poolUI;
    public Pool poolSkin;

    void Awake()
    {
        instance = this;
        // Hidden effects wait under the scene-0 root EffectPrefabRoot, which survives scene loads.
        poolEffect = new Pool(CommonDefine.ResourcesPath_Effect, GameObject.Find("EffectPrefabRoot").transform);
        poolUI = new Pool(CommonDefine.ResourcesPath_PoolUI, transform);
        poolSkin = new Pool(CommonDefine.ResourcesPath_UISkin, transform);
    }

    public class Pool
    {
        private string m_folder;
        private Transform m_root;
        private Dictionary<string, List<Transform>> m_despawned = new Dictionary<string, List<Transform>>();
        private Dictionary<Transform, string> m_names = new Dictionary<Transform, string>();
        // Counts the spawns of each instance, so a timed despawn skips an instance spawned again.
        private Dictionary<Transform, int> m_spawnTimes = new Dictionary<Transform, int>();

        public Pool(string folder, Transform root)
        {
            m_folder = folder;
            m_root = root;
        }

        public Transform DoSpawn(string name, Transform parent)
        {
            return Spwan(name, parent, Vector3.zero, Quaternion.identity, m_folder);
        }

        /// <summary>
        /// The id of the role the skin stands for; the skin is spawned at the pool root.
        /// </summary>
        public Transform DoSpawn(string skinName, int id)
        {
            return Spwan(skinName, m_root, Vector3.zero, Quaternion.identity, m_folder);
        }

        /// <summary>
        /// Spawns and, when lifeSeconds is above 0, despawns the instance again after that time.
        /// </summary>
        public Transform DoSpawnNew(string name, Transform parent, float lifeSeconds)
        {
            Transform item = DoSpawn(name, parent);
            if (lifeSeconds > 0)
            {
                PoolManager.instance.StartCoroutine(DespawnLater(item, m_spawnTimes[item], lifeSeconds));
            }
            return item;
        }

        public Transform Spwan(string name, Transform parent, Vector3 localPos, Quaternion localRot, string folder)
        {
            Transform item = null;
            List<Transform> list;
            if (m_despawned.TryGetValue(name, out list))
            {
                while (list.Count > 0 && item == null)
                {
                    item = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);
                }
            }
            if (item == null)
            {
                GameObject go = Object.Instantiate(LoadManager.Load<GameObject>(folder + name));
                go.name = name;
                item = go.transform;
                m_names[item] = name;
                m_spawnTimes[item] = 0;
                if (!m_despawned.ContainsKey(name))
                {
                    m_despawned[name] = new List<Transform>();
                }
            }
            m_spawnTimes[item]++;
            item.parent = parent;
            item.localPosition = localPos;
            item.localRotation = localRot;
            item.localScale = Vector3.one;
            item.gameObject.SetActive(true);
            return item;
        }

        public void DoDeSpawn(Transform item)
        {
            Despwan(item, true);
        }

        /// <summary>
        /// Hides the instance and keeps it for the next spawn of its name. With toRoot false it
        /// stays where it is (under its current parent) while hidden.
        /// </summary>
        public void Despwan(Transform item, bool toRoot = true)
        {
            if (item == null || !item.gameObject.activeSelf)
            {
                return;
            }
            item.gameObject.SetActive(false);
            if (toRoot)
            {
                item.parent = m_root;
            }
            m_despawned[m_names[item]].Add(item);
        }

        System.Collections.IEnumerator DespawnLater(Transform item, int spawnTime, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (item != null && m_spawnTimes[item] == spawnTime)
            {
                Despwan(item, true);
            }
        }
    }
}
