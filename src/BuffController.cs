/*
 * Keeps the player's active buffs, ticks them each frame, and picks random props. Buffs enter
 * through e_BuffRegister and leave through e_BuffCancellation, both driven by EventDispatcher
 * events. Each buff's prop type moves out of and back into listPorpRandom, and its prop
 * probability moves into and out of buffpropProbabilityList. DoRandomProp reads both lists
 * together with the count since the last prop. Building must run first, because it registers the
 * listeners and sets on_Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffController : MonoBehaviour
{
    public static BuffController instance;

    public float saveAllCount = 0;

    /// <summary>
    /// Prop types that DoRandomProp may pick; a type is removed while a buff with that propType is
    /// active and added back when that buff is cancelled.
    /// </summary>
    List<PropObstacleType> listPorpRandom = new List<PropObstacleType>()
                                                    { 
                                                        PropObstacleType.doubleStar,
                                                        PropObstacleType.doubleScore,
                                                        PropObstacleType.shiled
                                                    };

    protected delegate void OnUpdate();
    protected OnUpdate on_Update;

    public List<BuffBase> buffList = new List<BuffBase>();

    /// <summary>
    /// Kept sorted ascending, so index 0 holds the smallest probability among the active buffs.
    /// </summary>
    public List<float> buffpropProbabilityList = new List<float>();


    /// <summary>
    /// Before a new controller is attached, any previous one has its buffs cancelled and its
    /// listeners removed, so two controllers do not handle the same events.
    /// </summary>
    public static BuffController Building(GameObject mPlayer)
    {
        if (instance != null)
        {
            instance.ClearAllBuff();
            instance.CancellationEvent();
        }

		instance = mPlayer.AddComponent<BuffController>();
		instance.RegisterEvent();
		instance.on_Update = instance.UpdateBuff;
        instance.saveAllCount = 0;
        return instance;
    }

    public void RegisterEvent()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffRegister, e_BuffRegister);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffCancellation, e_BuffCancellation);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_BuffPause, e_BuffPause);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_PausePlayer, e_PausePlayer);
    }

    void CancellationEvent()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_BuffRegister, e_BuffRegister);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_BuffPause, e_BuffPause);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_BuffCancellation, e_BuffCancellation);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_PausePlayer, e_PausePlayer);
        for (int i = 0; i < buffList.Count; i++)
        {
            buffList[i].DestroyLocal();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Buffs tick only when both pause routes are clear: e_BuffPause nulls on_Update, and
        // e_PausePlayer sets isPause.
        if (on_Update != null&&!isPause)
        {
            on_Update();
        }
	}
     
    private bool isPause = false;
    void e_PausePlayer(object mValue)
    {
        isPause=(bool)mValue;
    }

    #region 监听事件

    /// <summary>
    /// A true value stops buff ticking by dropping the delegate, and a false value restores
    /// UpdateBuff.
    /// </summary>
    void e_BuffPause(object mValue)
    {

        if ((bool)mValue)
        {
            on_Update = null;
        }
        else
        {
            on_Update = UpdateBuff;
        }
    }

    public bool IsRunningBuff_Sprint()
    {
        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].buffType == BuffType.sprint)
            {
                return true;
            }
        }
        return false;
    }

    void UpdateBuff()
    {
        // Walking backward means that a buff removed at the current index during the loop does not
        // cause an unvisited buff to be skipped.
        for (int i = buffList.Count - 1; i >= 0; i--)
        {
            buffList[i].OnUpdateBuff();
        }
			
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffUpdate, buffList);
    }
		
    /// <summary>
    /// Registering a type that is already active only resets its timer; no new buff is created and
    /// neither UI event is raised.
    /// </summary>
    void e_BuffRegister(object mValue)
    {
        BuffType mType = (BuffType)mValue;
        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].buffType == mType)
            {
                buffList[i].RefreshTime();
                return;
            }
        }

        BuffBase buff = null;
        switch (mType)
        {
            case BuffType.doubleGold:
                {
                    buff = new BuffGold();
                    
                    buff.Initialization(ModuleManager.GetRoleDataModule().GetCurrRoleSkillNoraml(1).GetValue());
                }
                break;
            case BuffType.doubleScore:
                {
                    buff = new BuffScore();
                    buff.Initialization(ModuleManager.GetRoleDataModule().GetCurrRoleSkillNoraml(2).GetValue());
                }
                break;
            case BuffType.shield:
                {
                    buff = new BuffShield();
                    buff.Initialization(ModuleManager.GetRoleDataModule().GetCurrRoleSkillNoraml(3).GetValue());
                }
                break;
            case BuffType.sprint:
                {
                    buff = new BuffSprint();
                    buff.Initialization(ModuleManager.GetRoleDataModule().GetCurrRoleSkillNoraml(4).GetValue());
                }
                break;
            case BuffType.Line:
                {
                    buff = new BuffLine();
                    buff.Initialization(0);
                }
                break;
            case BuffType.NewCannon:
                {
                    buff = new BuffSafeCannon();
					
                    buff.Initialization(0);
                }
                break;
            case BuffType.SlowTime:
                {
                    buff = new BuffSlow();
					
                    buff.Initialization(0);
                }
                break;
            case BuffType.JumpCannon1:
                {
                    buff = new BuffJump();
					
                    buff.Initialization(0);
                }
                break;
			// Creates a BuffSprint, whose buffType is sprint, so later lookups, refreshes and
			// cancellation of this buff match sprint and not JumpCannon3.
			case BuffType.JumpCannon3:
				{
					buff = new BuffSprint();
					buff.Initialization(ModuleManager.GetRoleDataModule().GetCurrRoleSkillNoraml(4).GetValue());
				}break;
			case BuffType.Shield:
				{
					buff = new BuffShield();
					buff.Initialization(ModuleManager.GetRoleDataModule().GetCurrRoleSkillNoraml(3).GetValue());
				}break;
            default:
                break;
        }
        // Buffs that never set propType remove their type's default enum value here, and buffs
        // that never set propProbability add 0, which sorts first.
        listPorpRandom.Remove(buff.propType);
        buffList.Add(buff);


        buffpropProbabilityList.Add(buff.propProbability);
        // With Gold (0.002) and Shield (0.005) both active, index 0 is 0.002.
        buffpropProbabilityList.Sort();

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegisterUI, buffList);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PropState, new KeyValuePair<BuffBase, bool>(buff, true));
    }

    /// <summary>
    /// Removes every entry of the type; i-- re-checks the index that the next entry shifted into.
    /// </summary>
    void e_BuffCancellation(object mValue)
    {

        BuffType mType = (BuffType)mValue;
        for (int i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].buffType == mType)
            {
                EventDispatcher.Instance.InvokeTrigger(EventNameList.On_PropState, new KeyValuePair<BuffBase, bool>(buffList[i], false));
                buffList[i].DestroyLocal();
                listPorpRandom.Add(buffList[i].propType);
                // Removes the first float equal to this buff's probability.
                buffpropProbabilityList.Remove(buffList[i].propProbability);
                buffList.Remove(buffList[i]);

                i--;
            }
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffCancellationUI, buffList);

    }
    #endregion

    public void DestroyLocal()
    {
        CancellationEvent();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Example with AllCount 50 more than the last prop: if a Gold buff is the smallest entry, the
    /// chance is 0.002*50*100 = 10; with no buffs it is (0.1+0.005*50)*100 = 35. On a hit, the
    /// count resets and a random listPorpRandom entry is returned; otherwise star is returned.
    /// </summary>
    public PropObstacleType DoRandomProp()
    {

        // The integer overload excludes its upper bound, so roll is from 1 to 99.
        int roll = UnityEngine.Random.Range(1, 100);
        float countSinceLastProp = (int)ModuleManager.GetGameDataModule().AllCount - saveAllCount;
        float chancePercent;
        if (buffList.Count > 0 && buffpropProbabilityList.Count > 0)
        {
            chancePercent = buffpropProbabilityList[0] * countSinceLastProp * 100f;
        }
        else
        {
            chancePercent = (0.1f + 0.005f * countSinceLastProp) * 100f;
        }
        if (roll <= chancePercent && listPorpRandom.Count > 0)
        {
            saveAllCount = ModuleManager.GetGameDataModule().AllCount;
            PropObstacleType mPropType = listPorpRandom[UnityEngine.Random.Range(0, listPorpRandom.Count)];
            // A sprint entry, which comes back into listPorpRandom when a sprint buff is
            // cancelled, is returned as star.
            while (true)
            {
                if (mPropType == PropObstacleType.sprint)
                {
                    mPropType = PropObstacleType.star;
                }
                else
                {
                    break;
                }
            }
            return mPropType;
        }

        return PropObstacleType.star;
    }

	/// <summary>
	/// Each call raises e_BuffCancellationUI even if nothing of that type is active.
	/// </summary>
	public void ClearAllBuff(){
		e_BuffCancellation(BuffType.Line);
		e_BuffCancellation(BuffType.shield);
		e_BuffCancellation(BuffType.doubleGold);
		e_BuffCancellation(BuffType.doubleScore);
		e_BuffCancellation(BuffType.JumpCannon1);
		e_BuffCancellation(BuffType.JumpCannon3);
		e_BuffCancellation(BuffType.sprint);
		e_BuffCancellation(BuffType.SlowTime);
	}

	public bool HaveBuff(BuffType mType){
		for (int i = 0; i < buffList.Count; i++) {
			if (buffList[i].buffType == mType) {
				return true;
			}
		}
		return false;
	}
}
