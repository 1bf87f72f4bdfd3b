/*
 * Drives a one-shot level-ending trigger. The first collision plays the parent MapElement's
 * _selected tween once, plays a sound, calls StopSound and turns on m_Light one by one. Later
 * collisions do nothing until Start or OnTweenReset clears isTrigger, resets the tween and hides
 * every light.
 */
using System.Collections;
using UnityEngine;
using ZFrame.Event;

public class ObstacleTriggerLevelEnding : GroundBase
{
    private MapElement map;
    private TweenElement tween;

    private bool isTrigger = false;

    public GameObject[] m_Light;

    public float time_Light = 0.2f;

    public float time_StartTime = 0.1f;

    public override int GetSubType() {
        return 0;
    }

    public override string GetModelName()
    {
        // Any child at all selects the second model name.
        if (transform.childCount > 0) return "TriggerLevelEnding2";
        return "TriggerLevelEnding";
    }

    public override void OnCollisionRegister(Collision collision)
    {
        if (!isTrigger) {
            isTrigger = true;

            if (map == null) {
                // GetComponentInParent also searches this object itself. With no MapElement found,
                // map.transform throws.
                map = GetComponentInParent<MapElement>();
            }
            tween = ViewTools.PlayTweenElement_Once(tween, map.transform, TweentriggerType._selected, 0);
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/JiangJin", 1);
            ZAudioManager.Instantiate().StopSound();
            StartCoroutine(YieldLight());
        }
    }

    IEnumerator YieldLight() { 
        // For example, three lights with time_StartTime 0.1 and time_Light 0.2 turn on at 0.1, 0.3
        // and 0.5 s.
        yield return new WaitForSeconds(time_StartTime);
        for (int i = 0; i < m_Light.Length; i++)
        {
            m_Light[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(time_Light);
        }
    }

    protected override void Start()
    {
        base.Start();

        isTrigger = false;

        if (map == null) {
            map = GetComponentInParent<MapElement>();
        }
        tween = ViewTools.ResetTweenElement(tween, map.transform, TweentriggerType._selected, 0);
        tween.StopTweenAll();
        for (int i = 0; i < m_Light.Length; i++) {
            m_Light[i].gameObject.SetActive(false);
        }
    }

    public void OnTweenReset()
    {
        isTrigger = false;

        if (map == null)
        {
            map = GetComponentInParent<MapElement>();
        }
        tween = ViewTools.ResetTweenElement(tween, map.transform, TweentriggerType._selected, 0);
        tween.StopTweenAll();
        for (int i = 0; i < m_Light.Length; i++)
        {
            m_Light[i].gameObject.SetActive(false);
        }
    }
}
