/*
 * Keeps named effect objects under one lazily created controller object and switches them on and
 * off. Effects are registered with AddEffect and looked up by name. On activation, Play restarts
 * every particle system beneath them. On deactivation they are reparented under the controller and
 * reset to its origin, and CloseAllEffect does this for every registered effect.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特效管理器 管理场景当中的所有特效
/// </summary>
public class EffectController : MonoBehaviour {

    private static EffectController m_effectController;

    public Dictionary<string, GameObject> m_effects = new Dictionary<string, GameObject>();

    /// <summary>
    /// Creates the controller on the first call, and later calls return the same instance. Once its
    /// object is destroyed, Unity's null check reports it missing, so the next call builds a new
    /// one.
    /// </summary>
    public static EffectController Builder()
    {
        if (m_effectController == null)
        {
            m_effectController = new GameObject("EffectController").AddComponent<EffectController>();
        }
        return m_effectController;
    }

    /// <summary>
    /// 添加特效
    /// </summary>
    /// <param name="name"></param>
    /// <param name="_obj"></param>
    public void AddEffect(string name, GameObject _obj,bool active = false)
    {
        if(!active)
        {
            // Inactive effects are parked under the controller, while active ones keep their
            // current parent.
            _obj.transform.parent = transform;
        }
        
        // Dictionary.Add throws if the name is already registered, so each name can be added only
        // once.
        m_effects.Add(name, _obj);
        _obj.SetActive(active);
    }

    public GameObject GetEffectByName(string name)
    {
        if(m_effects.ContainsKey(name))
        {
            return m_effects[name];
        }

        return null;
    }

    #region 激活对应名称的特效
    /// <summary>
    /// 激活对应名称的特效
    /// </summary>
    /// <param name="name"></param>
    public GameObject ActiveEffect(string name, bool active, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        // An unknown name returns null and changes nothing.
        GameObject go = GetEffectByName(name);

        if(go != null)
        {
            go.transform.position = position;
            go.transform.rotation = rotation;
            if(parent!=null)
            {
                go.transform.parent = parent;
            }
            go.SetActive(active);

            if (active)
            {
                Play(go);
            }
            else
            {
                // Deactivating overrides the position and rotation target just set, moving the
                // object back to the controller's origin.
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
            }
        }
        
        return go;
    }

    #endregion
    public static void Play(GameObject gameObj)
    {
        gameObj.SetActive(true);
        // Passing true includes inactive children, so particle systems under disabled child
        // objects are played too.
        ParticleSystem[] parSysArr = gameObj.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < parSysArr.Length; i++)
        {
            parSysArr[i].Play();
        }
    }

    /// <summary>
    /// Same as the other overload, but it leaves position, rotation and parent untouched when
    /// activating.
    /// </summary>
    public GameObject ActiveEffect(string name, bool active)
    {
        GameObject go = GetEffectByName(name);

        if (go != null)
        {
            go.SetActive(active);

            if (active)
            {
                Play(go);
            }
            else
            {
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
            }
        }



        return go;
    }

    #region 关闭所有特效
    /// <summary>
    /// 关闭所有特效
    /// </summary>
    public void CloseAllEffect()
    {
        foreach (var item in m_effects)
        {
            // Entries whose object has been destroyed are skipped but stay in the dictionary.
            if (item.Value != null)
            {
                item.Value.SetActive(false);
                item.Value.transform.parent = transform;
                item.Value.transform.localPosition = Vector3.zero;
            }
        }
    }
    #endregion
}
