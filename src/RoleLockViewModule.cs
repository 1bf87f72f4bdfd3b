/*
 * Shows a role-lock window whose layout depends on whether the game data reports that the next day
 * has come. ViewInit builds the window from a prefab and caches its named children. ViewOpen then
 * either shows the unlock button, or shows the return button with a countdown that a coroutine
 * refreshes every half second until it reaches zero, when ViewOpen runs again to pick the layout
 * afresh. ViewClose stops that coroutine, and language events rewrite two labels from text IDs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class RoleLockViewModule :IZViewInterface,ILanguage,ZEventExecute
{
    /// <summary>
    /// Stays null until ViewInit runs, and OperateEvent uses that to ignore events that arrive
    /// before the children exist.
    /// </summary>
    public GameObject m_gameObject;
    GameObject m_roleView;
    GameObject m_role;
    /// <summary>
    /// Holds the countdown text, which RefreshTimeLeft overwrites on each tick.
    /// </summary>
    GameObject m_roleLockLabel;
    GameObject m_roleUnLockButton;
    public GameObject m_returnButton;
    UILabel m_roleLockButtonLabel;
    UILabel m_waitGiftLabel;
    GameObject m_wordback;

    GameDataModule GetGameDataModule
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); }
    }

    public void ViewDestory()
    {
       
    }

    public GameObject ViewInit()
    {
        // ViewInit must run before ViewOpen, because every child reference used later is filled in
        // here.
        m_gameObject = GameObject.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIRoleLockUIView"));

        var gameObjectDatas = ViewTools.collectAllGameObjects(m_gameObject);

        m_roleView = gameObjectDatas["RoleView"];
        m_role = gameObjectDatas["target"];
        m_roleLockLabel = gameObjectDatas["RoleLockLabel"];
        m_roleUnLockButton = gameObjectDatas["RoleLockButton"];
        m_roleLockButtonLabel = gameObjectDatas["RoleLockButtonLabel"].GetComponent<UILabel>();
        m_wordback = gameObjectDatas["wordback"];
        m_returnButton = gameObjectDatas["ReturnButton"];
        m_waitGiftLabel = gameObjectDatas["RoleLockLabel1"].GetComponent<UILabel>();
        return m_gameObject;
    }

    public void ViewOpen()
    {
        ActiveRole(true);

        var roleLockLabel = m_roleLockLabel.GetComponent<UILabel>();

        if (GetGameDataModule.IsNextDay())
        {
            m_roleUnLockButton.SetActive(true);
            m_returnButton.SetActive(false);
            // The handler is assigned with "=" rather than added, so opening the view again
            // replaces it instead of stacking handlers.
            UIEventListener.Get(m_roleUnLockButton).onClick = OnClickUnlockButton;
            m_wordback.SetActive(false);
        }
        else
        {
            m_roleUnLockButton.SetActive(false);
            m_returnButton.SetActive(true);
            UIEventListener.Get(m_returnButton).onClick = OnClickReturnButton;
            m_wordback.SetActive(true);
            // Fills the countdown at once so it does not wait half a second for the first tick.
            RefreshTimeLeft();
            ZCoroutineController.CoroutineInit(ZCoroutineType.ROLELOCKVIEWMODULE, Wait());
        }
        // Sets the labels for the current language on each open, without relying on a language
        // event.
        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
    }

    public void ViewClose()
    {
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.ROLELOCKVIEWMODULE);
    }

    public string GetName()
    {
        return ViewNames.ROLELOCK;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        if (m_gameObject == null) return;
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                OnLanguageChange((LanguageType)eventObject.m_eventObject);
                break;
        }
    }



    void ActiveRole(bool active)
    {
        // Passing false only hides the view; the rotation tween is not stopped.
        if (active)
        {
            var tweenRotation = m_role.GetComponent<TweenRotation>();
            tweenRotation.PlayForward();
        }
        
        m_roleView.SetActive(active);
    }

    IEnumerator Wait()
    {

        // Each run waits 0.5 s, refreshes the label, and then either reopens the view or schedules
        // a new Wait under the same coroutine key. This chain is what makes the countdown tick.
        yield return new WaitForSeconds(0.5f);
        var _timespan = RefreshTimeLeft();
        if (_timespan <= TimeSpan.Zero)
        {
            _timespan = TimeSpan.Zero;
            // ViewOpen checks IsNextDay again, and if that still returns false it restarts the
            // wait layout and the countdown.
            ViewOpen();
        }
        else
        {
            ZCoroutineController.CoroutineInit(ZCoroutineType.ROLELOCKVIEWMODULE, Wait());
        }
    }


    TimeSpan RefreshTimeLeft()
    {
        var gameDataModule = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        var timespan = gameDataModule.GetNextDayTimeSpan();
        // Only the hours, minutes and seconds are shown, each as two digits, so days drop out: 1
        // day 2 h 5 min 9 s shows as 02:05:09.
        m_roleLockLabel.GetComponent<UILabel>().text = timespan.Hours.ToString("00") + ":" + timespan.Minutes.ToString("00") + ":" + timespan.Seconds.ToString("00");
        return timespan;
    }

    public void OnClickReturnButton(GameObject obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.ROLELOCK);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
    }

    public void OnClickUnlockButton(GameObject obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.ROLELOCK);
        // The flag is set before the start-game event is sent.
        GetGameDataModule.PullNextDay = true;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_START_GAME,null));
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Get_NextDay_Gift);
    }

    void SetWaitGiftLabel()
    {
        if (m_waitGiftLabel != null)
        {
            m_waitGiftLabel.text = LanguageManager.GetInfoByID(3);
        }
    }
    void SetRoleLockButtonLabel()
    {
        if (m_roleLockButtonLabel != null)
        {
            m_roleLockButtonLabel.text = LanguageManager.GetInfoByID(4);
        }
    }

    /// <summary>
    /// The languageType argument is not read; both setters take their text from LanguageManager.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetWaitGiftLabel();
        SetRoleLockButtonLabel();
    }
}
