/*
 * Switch obstacle that toggles between ON and OFF when hit. Each change swaps its texture, plays
 * its tweens forward or in reverse (or enables and disables looping ones) and, for timed switches,
 * counts down before flipping back. The SwitchState setter drives all of this, so both Init and
 * collisions go through it. A collision also sets the static isTrigger and raises
 * On_RoleTriggerSwitch with the linked cannon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TalraRixGame;


public class SwitchTrigger : ObstacleBase
{
    private BoomOnTriggerController collisionRegister;

    /// <summary>
    /// 切换对象
    /// </summary>
    [SerializeField]
    private MeshRenderer mesh;

    [SerializeField]
    public int id;

    [SerializeField]
    private ZSBoomAbstract safeCannon;

    [SerializeField]
    public float time;

    [SerializeField]
    public SwitchType switchType;

    [SerializeField]
    public SwitchState startState;

    private SwitchState switchState;
    /// <summary>
    /// Each assignment reloads the texture and replays the tweens, even when the value is
    /// unchanged.
    /// </summary>
    public SwitchState SwitchState
    {
        get { return switchState; }
        set
        {
            switchState = value;
            if (switchState == SwitchState.ON)
            {
                mesh.material.mainTexture = LoadManager.Load<Texture>("GameTexture/Theme/Switch_On");
               
                for (int i = 0; i < listTween.Count; i++)
                {
                    if (listTween[i].style == UITweener.Style.Loop || listTween[i].style == UITweener.Style.PingPong)
                        listTween[i].enabled = true;
                    else
                        listTween[i].PlayForward();
                }
            }
            else
            {
                mesh.material.mainTexture = LoadManager.Load<Texture>("GameTexture/Theme/Switch_Off");

                for (int i = 0; i < listTween.Count; i++)
                {
					
                    if(listTween[i].style==UITweener.Style.Loop || listTween[i].style == UITweener.Style.PingPong)
                        listTween[i].enabled = false;
                    else
                        listTween[i].PlayReverse();
                }
            }



            // A timed switch runs its countdown only while it is away from startState, and stops
            // it on return.
            if (switchType == SwitchType.Time)
            {
                SwitchTime(switchState == startState ? false : true);
            }
        }
    }

    private Coroutine timeCoroutine;

    [HideInInspector]
    public string[] tweenTriggerGroups;

    public List<GameObject> listTweenGameObject = new List<GameObject>();
    [HideInInspector]
    public List<UITweener> listTween = new List<UITweener>();

    private float switchTimeCount;

    public override void OnEnable()
    {
        base.OnEnable();

    }
	public static bool isTrigger=false;
    /// <summary>
    /// On respawn, the current state is assigned again to reapply its visuals and timer; otherwise
    /// the tweens are rewound and the switch returns to startState.
    /// </summary>
    public void Init(bool isRespawn)
    {
        if (isRespawn)
            SwitchState = switchState;
        else
        {
            for (int i = 0; i < listTween.Count; i++)
                listTween[i].ResetToBeginning();

            SwitchState = startState;
        }
    }

    private void SwitchTime(bool isTime)
    {
        if (isTime)
            timeCoroutine = StartCoroutine(YiledStartTime(time));
        else
            if (timeCoroutine != null)
            StopCoroutine(timeCoroutine);
    }

    /// <summary>
    /// Counts in whole seconds: a time of 2.5 waits three seconds (2.5, 1.5, 0.5, then -0.5) before
    /// flipping.
    /// </summary>
    IEnumerator YiledStartTime(float time)
    {
        switchTimeCount = time;
        while (switchTimeCount > 0)
        {
            yield return new WaitForSeconds(1);
            switchTimeCount--;
        }
        if (switchTimeCount <= 0)
            ChangeSwitchState();
    }

    private void ChangeSwitchState()
    {
		if (SwitchState == SwitchState.OFF)
                SwitchState = SwitchState.ON;
            else
            SwitchState = SwitchState.OFF;
    }

    /// <summary>
    /// A hit flips the state whatever it is now, so two hits return the switch to where it started.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {
        if (!isTrigger)
            isTrigger = true;
        ChangeSwitchState();
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_RoleTriggerSwitch, safeCannon);
    }

    public override string GetModelName()
    {
        return "SwitchTrigger";
    }

    public override int GetSubType()
    {
        return 5;
    }

}
