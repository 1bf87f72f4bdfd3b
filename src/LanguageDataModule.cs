/*
 * Keeps the player's chosen language and a first-login flag in PlayerPrefs, so both survive
 * restarts. The language changes when a CC_REFRESH_LANGUAGE event arrives, once RegisterEvents has
 * subscribed this module.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.NotifySystem;
using LitJson;

public class LanguageDataModule : IZDataInterface, ZEventExecute
{

    public LanguageDataModule()
    {
    }

    public bool IsFirstLogin
    {
        get
        {
            // A missing key gives the default 1, so a fresh install reports true until the setter
            // stores false.
            int value = PlayerPrefs.GetInt("IsFirstLogin", 1);
            return value == 1 ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt("IsFirstLogin", value ? 1 : 0);
        }
    }


    public string GetName()
    {
        return DataNames.LANGUAGE;
    }


    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE,this);
    }


    public void OperateEvent(ZEventData eventObject)
    {
        switch ((ZEventType)eventObject.m_eventId)
        {
            case ZEventType.CC_REFRESH_LANGUAGE:
                // The event payload must be a boxed LanguageType, or this cast throws.
                LanguageType type = (LanguageType)eventObject.m_eventObject;
                CurrentLanguage = type;
                break;
                
        }
    }


    public LanguageType CurrentLanguage
    {
        get 
        {
            // With no saved value this returns the enum member whose value is 0.
            return  (LanguageType)PlayerPrefs.GetInt("CurrentLanguage", 0);
        }

        set
        {
            PlayerPrefs.SetInt("CurrentLanguage", (int)value);
        }
    }

}
