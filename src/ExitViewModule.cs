/*
 * A quit-confirmation dialog that pauses the game while it is shown. ViewInit instantiates the
 * prefab, caches the two buttons and three labels and attaches click handlers. ViewOpen sets the
 * time scale to zero and fills the labels for the current language, and ViewClose sets it back to
 * 1. Yes quits the application, and Cancel asks the view manager to close this view by name. A
 * registered language-refresh event rewrites the same three labels while the dialog exists.
 */
using Assets.Scripts.Data;
using System.Collections.Generic;
using UnityEngine;
public class ExitViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_gameobjectDic;
    private GameObject YesButton;
    private GameObject CancelButton;
    private UILabel m_endGameTxt;
    private UILabel m_yesLabel;
    private UILabel m_cancelLabel;

    public void ViewDestory()
    {
    }

    public GameObject ViewInit()
    {
        m_gameObject = MonoBehaviour.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIEndUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);
        YesButton = m_gameobjectDic["YesButton"];
        CancelButton = m_gameobjectDic["CancelButton"];

        m_endGameTxt = m_gameobjectDic["EndGameTxt"].GetComponent<UILabel>();
        m_yesLabel = m_gameobjectDic["YesTxt"].GetComponent<UILabel>();
        m_cancelLabel = m_gameobjectDic["CancelTxt"].GetComponent<UILabel>();


        // Assigning onClick replaces any delegate already on the listener instead of adding one.
        UIEventListener.Get(YesButton).onClick = new UIEventListener.VoidDelegate(YesButtonClick);
        UIEventListener.Get(CancelButton).onClick = new UIEventListener.VoidDelegate(CancelButtonClick);

        return m_gameObject;
    }


    public string GetName()
    {
        return ViewNames.EXIT_VIEW;
    }

    public void ViewOpen()
    {
        // Time-scaled updates freeze while the dialog is up. ViewClose sets the scale to 1 rather
        // than any earlier value.
        Time.timeScale = 0;
        OnLanguageChange(ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
    }


    public void ViewClose()
    {
        Time.timeScale = 1;
    }


    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
    }


    public void OperateEvent(ZEventData eventObject)
    {
        // Events that arrive before ViewInit has built the dialog are dropped, because the labels
        // do not exist yet.
        if (null == m_gameObject)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                {
                    // 语言改变
                    LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                    // The payload is unboxed as a LanguageType, so a payload of another type
                    // throws InvalidCastException.
                    OnLanguageChange(languageType);
                }
                break;
            default:
                break;
        }
    }

    private void YesButtonClick(GameObject obj)
    {
        // Application.Quit is ignored in the Unity Editor, so the click sound still plays there.
        Application.Quit();
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
    }

    private void CancelButtonClick(GameObject obj)
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.EXIT_VIEW);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
    }


    private void SetEndTheGameLabel()
    {
        // Each label setter skips a null label, so calling it before ViewInit does nothing.
        if (m_endGameTxt != null)
        {
            m_endGameTxt.text = LanguageManager.GetInfoByID(10);
        }

    }

    private void SetYesLabel()
    {
        if (m_yesLabel != null)
        {
            m_yesLabel.text = LanguageManager.GetInfoByID(11);
        }
    }

    private void SetCancelLabel()
    {
        if (m_cancelLabel != null)
        {
            m_cancelLabel.text = LanguageManager.GetInfoByID(12);
        }
    }


    /// <summary>
    /// The text comes from LanguageManager by the fixed IDs 10, 11 and 12, not from the
    /// languageType argument.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetEndTheGameLabel();
        SetYesLabel();
        SetCancelLabel();
    }
}
