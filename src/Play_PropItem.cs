/*
 * Controls one in-battle prop button. It shows the icon, the owned count or the purchase price,
 * the lock overlay and a cooldown fill, and it handles use. Init reads the prop's open flag, use
 * limit, unlock level and tutorial state from the data modules. OnClickUse either buys the prop
 * (falling back to a video offer when the purchase fails) or raises the matching buff and uses
 * one. Buff timing events drive the cooldown fill, player death clears it, and star changes
 * refresh the count and cost. The other On*Event methods let outside code lock, grey or disable
 * the button.
 */
using System;
using System.Collections;
using UnityEngine;

public class Play_PropItem : MonoBehaviour
{

    public UISprite Sprite_Icon;
    public UISprite Sprite_Count_Bg;
    public UILabel Label_Count;
    public UISprite Sprite_CoolDown;
    public UISprite Sprite_CType;          //全局货币
    public UILabel Label_CNumber;          //全局价格
    public GameObject lockObj;

    public PropsDataModule.PropType PType = PropsDataModule.PropType.NewCannon;
    public int UseTimes = 0;
    public int Duration = 0;
    public int CoolDownTime = 10;                 //道具CD时间
    public bool IsUsingProp = false;      //判断道具是否正在使用中
    public bool IsLockedProp = false;     //判断道具是否被锁定
    /// <summary>
    /// Set while the icon is greyed, by a lock or an unfinished tutorial. OnClickUse refuses to act
    /// while it is true.
    /// </summary>
    private bool colorActive = false;
    private bool isFirst = true;

    #region MonoBehavi
    private void Awake()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_RefreshBuffTime, On_RefreshBuffTime);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnPlayerDeath, OnPlayerDeath);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
    }
    private void OnPlayerDeath(object mValue)
    {
        StopCD();
    }

    private void OnRefreshStar(object o)
    {
        OnRefreshCount();
    }

    private void On_RefreshBuffTime(object mValue)
    {
        var _buff = mValue as BuffBase;
        // Only the buff matching this prop starts a cooldown. A sprint buff gets 0.8 s added to
        // its length.
        if (ViewTools.PropsAccord(PType, _buff.buffType))
            StartCoroutine(YieldCD(_buff.buffType == BuffType.sprint ? _buff.max_BuffTime + 0.8f : _buff.max_BuffTime));
    }

    /// <summary>
    /// Counts down once per frame at end of frame. The fill goes from about 1 to 0: with 5 s total,
    /// the fill is 0.5 after 2.5 s. Clicks are blocked while the fill is above 0.
    /// </summary>
    IEnumerator YieldCD(float totalTime)
    {
        float _remaining = totalTime;
        while (_remaining > 0)
        {
            _remaining -= Time.deltaTime;

            CoolDown = (_remaining) / (totalTime);
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region Control
    public string Icon
    {
        get { return Sprite_Icon.spriteName; }
        set { Sprite_Icon.spriteName = value; }
    }
    public bool GetSetActive
    {
        get { return Sprite_Icon.gameObject.activeSelf; }
        set { Sprite_Icon.gameObject.SetActive(value); }
    }
    public bool CanClick
    {
        get { return Sprite_Icon.GetComponent<BoxCollider>().enabled; }
        set { Sprite_Icon.GetComponent<BoxCollider>().enabled = value; }
    }
    public bool IsHave
    {
        get { return Sprite_Count_Bg.gameObject.activeSelf; }
        // The count badge can be shown only while the lock overlay is hidden, whatever value is
        // passed.
        set { Sprite_Count_Bg.gameObject.SetActive(value && !lockObj.activeSelf); }
    }
    public string Count
    {
        // Write-only, and prefixes the text with "x", so "3" is shown as x3.
        set { Label_Count.text = "x" + value; }
    }
    public float CoolDown
    {
        get { return Sprite_CoolDown.fillAmount; }
        set { Sprite_CoolDown.fillAmount = value; }
    }

    public bool ShowCost
    {
        get { return Sprite_CType.gameObject.activeSelf; }
        set { Sprite_CType.gameObject.SetActive(value); }
    }
    public string CType
    {
        set { Sprite_CType.spriteName = value; }
    }
    public string CNumber
    {
        set { Label_CNumber.text = value; }
    }
    public Color CNumberColor
    {
        set { Label_CNumber.color = value; }
    }
    #endregion

    #region Get
    public int GetPropTimes
    {
        get { return PropsDataModule.GetInstance.GetPropTimes(PType); }
    }
    public int GetPropCount
    {
        get { return PropsDataModule.GetInstance.GetPropCount(PType); }
    }
    public PropsDataModule.PropPrice Price
    {
        get { return PropsDataModule.GetInstance.GetPropPrice(PType, GetPropTimes); }
    }
    /// <summary>
    /// The balance is read by currency: diamonds or stars. Any other price type leaves the balance
    /// at 0, so it passes only when the price is 0 or less. For example, a star price of 5 with 3
    /// stars gives false.
    /// </summary>
    public bool IsEnoughCost
    {
        get
        {
            int _balance = 0;
            switch (Price.Type)
            {
                case PropsDataModule.CostType.Diamond:
                    _balance = PropsDataModule.GetInstance.GetGameDataModule.GetDiamond();
                    break;
                case PropsDataModule.CostType.Star:
                    _balance = PropsDataModule.GetInstance.GetGameDataModule.StarCount;
                    break;
                default: break;
            }
            return _balance >= Price.Number;
        }
    }
    public bool IsEnoughCount
    {
        get { return GetPropCount > 0; }
    }
    #endregion

    #region Use
    public void Init(bool respawn = false)
    {
        // The button is first shown and then shown again only if the prop's open flag equals 1.
        GetSetActive = true;

        int _open = PropsDataModule.GetInstance.GetOpen(PType);
        GetSetActive = _open == 1 ? true : false;

        UseTimes = PropsDataModule.GetInstance.GetTimes(PType);
        Duration = PropsDataModule.GetInstance.GetDuration(PType);
        OnRefreshCount();
        OnRefreshTimes();
        // Throws if this prop type has no entry in GameDefine.KVP_Props.
        int _unlockLevelID = GameDefine.KVP_Props[PType];
        bool isOpen = ModuleManager.GetLevelDataModule().IsUnLockLevel(_unlockLevelID);

        bool isNext = ModuleManager.GetLevelDataModule().IsUnLockLevel(ModuleManager.GetLevelDataModule().GetNextLevelID());
        TweenElement te = null;
        // Plays tween index 0 on this transform when the next level is already unlocked, and index
        // 1 otherwise.
        if (isNext)
        {
            te = ViewTools.ResetTweenElement(te, transform, TweentriggerType.NON, 0);
            te.PlayAsType(TweentriggerType.NON, 0);
        }
        else
        {
            te = ViewTools.ResetTweenElement(te, transform, TweentriggerType.NON, 1);
            te.PlayAsType(TweentriggerType.NON, 1);
        }

        // The unlocked branch clears only the flag. Grey and colorActive are set again by
        // OnRefreshStartIcon at the end.
        if (!isOpen)
        {
            OnLockedEvent(true);
        }
        else
        {
            IsLockedProp = false;
        }
        lockObj.SetActive(IsLockedProp);
        // Set after lockObj, because the IsHave setter also checks the lock overlay.
        IsHave = GetPropCount > 0;
        StopCD();
        OnRefreshStartIcon(respawn);
    }
    public void RefreshCostState()
    {
        CType = PropsDataModule.CostSpriteDic[Price.Type];
        CNumber = Price.Number.ToString();
    }
    public void OnClickUse()
    {
        if (PlayerController.instance == null)
            return;

        // No action while a cooldown is still filling or while the icon is greyed.
        if (!PlayerController.instance.IsCanUseProp(PType) || CoolDown > 0 || colorActive)
        {
            return;
        }
        // isAddTime is read further down in this same call. It therefore has an effect only when
        // BuyProp runs its callback before returning.
        bool isAddTime = false;

        if (!IsEnoughCount)
        {
            PropsDataModule.GetInstance.BuyProp(PType, (bool result) =>
            {
                if (result)
                {
                    isAddTime = true;
                }
                else      //付费失败
                {

                    int PropTimes = PropsDataModule.GetInstance.GetPropTimes(PType);
                    PropsDataModule.PropPrice price = PropsDataModule.GetInstance.GetPropPrice(PType, PropTimes);
                    // The shortfall is the price minus the current star count, and it is handed to
                    // the video offer. Text 1243 has its XXX placeholder replaced with the amount
                    // the video grants.
                    int costDaimond = price.Number - ModuleManager.GetGameDataModule().StarCount;
                    CustomspassVideoViewModule.Show(ViewTools.GetPropName(PType), LanguageManager.GetInfoByID(1243).Replace("XXX", ViewTools.GetAddPropOnVideo(PType).ToString()), ViewTools.GetPropIconName(PType), costDaimond, (bool rs) =>
                    {
                        if (rs)
                        {
                            // After a successful video the whole use path runs again, now with a
                            // prop owned.
                            OnClickUse();
                        }
                        OnRefreshCount();
                    }, PType);

                }
            });
        }
        // The tutorial starts when this button's parent has the name that the first tutorial step
        // points at.
        if (TutorialManager.instance.GetTutorialItem != null && transform.parent.name == TutorialManager.instance.GetTutorialItem.stepList[0].PointToObjName)
        {
            TutorialManager.instance.getTutorialView().StartTutorial(null);
        }
        // Checked again, so a prop bought in the callback above can be used in the same click.
        if (IsEnoughCount)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.e_BuffRegister, PropsDataModule.GetInstance.SwitchBuff(PType));
            PropsDataModule.GetInstance.UseProp(PType);
            if (isAddTime)
            {
                PropsDataModule.GetInstance.SetPropTimes(PType, 1);

            }

        }

        OnRefreshCount();
        OnRefreshTimes();
    }
    /// <summary>
    /// Ignored while locked or while the prop is in use, so a general enable or disable cannot
    /// override those states.
    /// </summary>
    public void OnPropEvent(bool active)
    {
        if (IsLockedProp)
            return;
        if (IsUsingProp)
            return;
        SetButtonDisabled(gameObject,!active);
    }
    /// <summary>
    /// While value is true the button's collider stays off. The flag then keeps OnPropEvent from
    /// turning it back on.
    /// </summary>
    public void OnUsingEvent(bool value)
    {
        if (IsLockedProp)
            return;
        IsUsingProp = value;
        SetButtonDisabled(gameObject, value);
    }

    /// <summary>
    /// 解锁事件
    /// </summary>
    /// <param name="value"></param>
    public void OnLockedEvent( bool value)
    {
        // Locking hides the count, turns off the collider, tints the icon and blocks clicks
        // through colorActive.
        IsLockedProp = value;
        Sprite_Count_Bg.gameObject.SetActive(!value);
        SetButtonDisabled(gameObject, value);
        SetButtonGray(Sprite_Icon.gameObject, value);
        colorActive = value;


    }
    /// <summary>
    /// Greys the icon and blocks clicks when value is false or the tutorial for this prop is
    /// unfinished. Locked props are left alone.
    /// </summary>
    public void OnRefreshStartIcon(bool value)
    {
        if (IsLockedProp)
            return;
        if (!TutorialManager.instance.checkTutorialIsCompleterByID(PType))
        {
            SetButtonGray(Sprite_Icon.gameObject, true);
            colorActive = true;
            return;
        }
        SetButtonGray(Sprite_Icon.gameObject, !value);
        colorActive = !value;
    }
    public void OnRefreshCount()
    {
        // With none owned, the price is shown in place of the badge. The count label is still
        // updated and shows x0.
        if (!IsEnoughCount)
        {
            IsHave = false;
            ShowCost = true;
            RefreshCostState();
            SetButtonColor();
            Count = GetPropCount.ToString();
        }
        else
        {
            IsHave = true;
            ShowCost = false;
            Count = GetPropCount.ToString();
        }
    }
    /// <summary>
    /// Hides the whole icon once the recorded use count reaches this prop's UseTimes limit.
    /// </summary>
    public void OnRefreshTimes()
    {
        if (GetPropTimes >= UseTimes)
            GetSetActive = false;
    }
    public void SetButtonColor()
    {
    }
    #endregion

    private void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_RefreshBuffTime, On_RefreshBuffTime);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnPlayerDeath, OnPlayerDeath);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
        // Also clears the props module's battle data, so this runs whenever a prop button is
        // destroyed.
        PropsDataModule.GetInstance.ClearBettleData();
    }


    #region Static 
    /// <summary>
    /// NGUI-style button: value true disables the collider and forces the Disabled visual state,
    /// and false restores the Normal state. Throws if the object lacks a BoxCollider or UIButton.
    /// </summary>
    public static void SetButtonDisableWithGray(GameObject obj, bool value)
    {
        BoxCollider collider = obj.GetComponent<BoxCollider>();
        UIButton btn = obj.GetComponent<UIButton>();

        collider.enabled = !value;

        if (value)
            btn.SetState(UIButtonColor.State.Disabled, true);
        else
            btn.SetState(UIButtonColor.State.Normal, true);
    }
    /// <summary>
    /// Color components are floats. These values are passed as given and assigned to the sprite's
    /// color.
    /// </summary>
    public static void SetButtonGray(GameObject obj, bool value)
    {
        UISprite sprite = obj.GetComponent<UISprite>();
        Color c;
        if (value)
            c = new Color(0, 255, 255, 255);
        else
            c = new Color(255, 255, 255, 255);
        sprite.color = c;
    }
    /// <summary>
    /// StopAllCoroutines stops every coroutine on this component, so any running YieldCD ends and
    /// the fill stays at 0.
    /// </summary>
    public void StopCD()
    {
        CoolDown = 0;
        StopAllCoroutines();
    }
    /// <summary>
    /// Affects only the BoxCollider, leaving the visuals unchanged. Throws if the object has no
    /// BoxCollider.
    /// </summary>
    public static void SetButtonDisabled(GameObject obj, bool value)
    {
        BoxCollider collider = obj.GetComponent<BoxCollider>();
        collider.enabled = !value;
    }

    #endregion
}
