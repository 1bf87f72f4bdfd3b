/*
 * Each instance is a camera prefab that renders into its own 1024×1024 RenderTexture and shows one
 * box model at a time. LoadRenderTex spawns cameras 1000 units apart to the left and records them
 * in a static list, which ClearAllCamera_RenderTex tears down. LoadBox caches box prefabs under
 * obj by resource name and shows only the current one. PlayAnim plays a clip on that box and
 * switches its named child effects through SetEffectState, which acts on the curResKey that
 * LoadBox sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class Camera_RenderTex : MonoBehaviour
{
    public static List<Camera_RenderTex> cam_RenderTexList = new List<Camera_RenderTex>();
    public RenderTexture RenderTex
    {
        get { return this.GetComponent<Camera>().targetTexture; }
    }

    private Animation anim;

    public static string boxPath = "Prefabs/GamePre/GameBox/";

    public Animation Anim
    {
        get { return anim; }
    }

    void Start()
    {
       
    }

    void Update()
    {
       
    }

    public void PlayAnim(string animName, float speed = 1.0f)
    {
        if (Anim != null)
        {
            // Anim[animName] returns null for a clip the Animation lacks, so the name must match a
            // clip on the box.
            Anim[animName].speed = speed;
            Anim.Play(animName);
        }

        // Open and Open2 hide baoxiang1 and show baoxiang2, and Open2 also shows baoxiang3. Open3
        // shows only baoxiang1. Any other clip, including the idle one, hides both. Nothing here
        // hides baoxiang3.
        if (animName == BoxAnimType.Open.ToString() || animName == BoxAnimType.Open2.ToString())
        {
            SetEffectState(false, true, animName == BoxAnimType.Open2.ToString());
        }
        else if (animName == BoxAnimType.Open3.ToString())
        {
            SetEffectState(true, false);
        }
        else
        {
            SetEffectState(false, false);
        }
    }

    // 设置特效状态
    public void SetEffectState(bool state1, bool state2,bool state3=false)
    {
        // Does nothing until LoadBox has set a current key whose box is cached.
        if (!string.IsNullOrEmpty(curResKey) && resDic.ContainsKey(curResKey) && resDic[curResKey] != null)
        {
            // baoxiang1 is searched at any depth, while Find looks only at direct children for
            // baoxiang2 and baoxiang3.
            Transform chest1 = GetTransForm(resDic[curResKey].transform, "baoxiang1");
            if (chest1 != null)
            {
                chest1.gameObject.SetActive(state1);
            }

            Transform chest2 = resDic[curResKey].transform.Find("baoxiang2");
            if (chest2 != null)
            {
                chest2.gameObject.SetActive(state2);
            }

            if (state3)
            {
                Transform chest3 = resDic[curResKey].transform.Find("baoxiang3");
                if (chest3 != null)
                {

                    chest3.gameObject.SetActive(true);
                    ParticleSystem particle = chest3.GetComponentInChildren<ParticleSystem>();
                    if (particle != null)
                    {
                        particle.Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Depth-first search that checks the node itself before its children and returns the first
    /// match, or null if there is none.
    /// </summary>
    private Transform GetTransForm(Transform root, string childName)
    {
        if (root.name == childName)
        {
            return root;
        }

        for (int i = 0; i < root.childCount; i++)
        {
            Transform found = GetTransForm(root.GetChild(i), childName);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    public Transform obj;
    public Dictionary<string,GameObject> resDic = new Dictionary<string,GameObject>();
    private string curResKey;
    /// <summary>
    /// path is used only on a cache miss. The cache key is res alone, so a second call with the
    /// same res and a different path returns the cached box.
    /// </summary>
    public GameObject LoadBox(string path, string res)
    {
        curResKey = res;
        // Every cached box is hidden first, so after the call only the requested one is active.
        foreach (KeyValuePair<string,GameObject> kvp in resDic)
        {
            kvp.Value.SetActive(false);
        }

        if (resDic.ContainsKey(res))
        {
            resDic[res].SetActive(true);
            anim = resDic[res].GetComponent<Animation>();
            if (anim == null)
            {
                anim = resDic[res].GetComponentInChildren<Animation>();
            }
            PlayAnim(BoxAnimType.Ilde.ToString());
            return resDic[res];
        }


        GameObject go = Resources.Load<GameObject>(path + res);

        GameObject box = GameObject.Instantiate(go, Vector3.zero, go.transform.rotation);
        
        box.transform.SetParent(obj.transform);
        // Resets the box so it sits at obj's origin with obj's rotation and scale, whatever the
        // prefab's own transform.
        box.transform.localPosition = Vector3.zero;
        box.transform.localEulerAngles = Vector3.zero;
        box.transform.localScale = Vector3.one;
        resDic[res] = box;
        
        anim = resDic[res].GetComponent<Animation>();
        if (anim == null)
        {
            anim = resDic[res].GetComponentInChildren<Animation>();
        }
        PlayAnim(BoxAnimType.Ilde.ToString());
        return resDic[res];
    }
   
    private static int counter = 0;

    public static Camera_RenderTex LoadRenderTex(Transform parent)
    {
        GameObject go = Resources.Load<GameObject>("Prefabs/GamePre/GameRenderTex/Camera_RenderTex");
        // The first camera spawns at x = -1000, the next at -2000, and so on; counter is never
        // reset, so positions keep growing after a clear.
        GameObject cameraObj = GameObject.Instantiate(go, Vector3.left * (counter+1) * 1000,go.transform.rotation);
        if (parent != null)
        {
            cameraObj.transform.SetParent(parent);
            if (GameLauncher.instance.m_uiRoot.transform.localScale.x != 0 &&
                 GameLauncher.instance.m_uiRoot.transform.localScale.y != 0 && 
                 GameLauncher.instance.m_uiRoot.transform.localScale.z != 0)
            {
                // Inverts the UI root scale so the camera's scale times the root's is 1 on each
                // axis; a root scale of 0.0025 gives a local scale of 400. Skipped if any axis is
                // zero.
                cameraObj.transform.localScale = new Vector3(1 / GameLauncher.instance.m_uiRoot.transform.localScale.x,
                                                       1 / GameLauncher.instance.m_uiRoot.transform.localScale.y,
                                                       1 / GameLauncher.instance.m_uiRoot.transform.localScale.z); 
            }
        }
        counter++;
        Camera_RenderTex ct = cameraObj.GetComponent<Camera_RenderTex>();

        //为了达到效果，采用标准分辨率创建3D模型
        RenderTexture renderTex = new RenderTexture(1024, 1024, 24);
        // The texture has a 24-bit depth buffer and is destroyed only by ClearAllCamera_RenderTex.
        cameraObj.GetComponent<Camera>().targetTexture = renderTex;
        cam_RenderTexList.Add(ct);
        return ct;
    }

    public static void ClearAllCamera_RenderTex()
    {
        for (int i = 0; i < cam_RenderTexList.Count; i++)
        {
            // Destroys both the texture and the camera object for each entry; the list is then
            // emptied so later loads start a fresh list.
            GameObject.Destroy(cam_RenderTexList[i].RenderTex);
            GameObject.Destroy(cam_RenderTexList[i].gameObject);
        }
        cam_RenderTexList.Clear();
    }
}
