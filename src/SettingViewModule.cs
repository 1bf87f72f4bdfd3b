/*
 * Builds the settings window from a prefab and wires its music toggle and fourteen language
 * buttons. Clicks do not change the view directly; they raise CC_REFRESH_AUDIO or
 * CC_REFRESH_LANGUAGE through the event manager. OperateEvent handles those IDs by moving the
 * highlight sprites, relabelling the texts and, for audio, setting the global listener volume.
 * ViewOpen brings the same state in from the stored language and audio settings. ViewInit must run
 * first, because every handler and refresh uses the objects it collects.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    /// <summary>
    /// Fetched from the data controller on every access instead of being stored in a field.
    /// </summary>
    LanguageDataModule GetLanguageDataModule
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE);
        }
    }

    /// <summary>
    /// Root instance created by ViewInit. OperateEvent ignores events while this is still null.
    /// </summary>
    private GameObject m_gameObject;

    private UILabel m_musicLabel;

    private UILabel m_languageLabel;

    private GameObject m_closeButton;

    /// <summary>
    /// Groups one option's clickable object, its text label and the sprite that shows it as
    /// selected.
    /// </summary>
    public class SettingButton
    {
        public GameObject m_button;
        public GameObject m_label;
        public GameObject m_sprite;
    }

    GameObject musicLabel;
    GameObject Restore;
    GameObject RestoreBtn;
    /// <summary>
    /// Keyed by music state: the true entry's sprite is shown while audio is on, and the false
    /// entry's sprite while it is off.
    /// </summary>
    private Dictionary<bool, SettingButton> m_musicButtons = new Dictionary<bool, SettingButton>();

    /// <summary>
    /// One entry per selectable language. RefreshLanguageButtons activates only the matching
    /// entry's sprite.
    /// </summary>
    private Dictionary<LanguageType, SettingButton> m_languageButtons = new Dictionary<LanguageType, SettingButton>();

    public string GetName()
    {
        return ViewNames.SETTING;
    }

    public void ViewDestory()
    {

    }

    /// <summary>
    /// Instantiates the prefab, then looks up named children to fill both button maps, hook up
    /// click handlers and keep the labels that OnLanguageChange rewrites.
    /// </summary>
    public GameObject ViewInit()
    {
        m_gameObject = Object.Instantiate(LoadManager.Load<GameObject>("Prefabs/UIWindow/UIOpitionUIView"));
        // Every lookup below indexes this map directly, so a prefab missing any named child makes
        // ViewInit throw KeyNotFoundException.
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(m_gameObject);

        // The visible sprite acts as the toggle. With audio off, RefreshMusic shows
        // closeMusicSprite, and that object is the true entry's button, so clicking it runs
        // OnClickOpenMusic. With audio on, openMusicSprite shows and clicking it runs
        // OnClickCloseMusic.
        m_musicButtons.Add(true, new SettingButton { m_button = dic["closeMusicSprite"], m_label = dic["openMusicLabel"], m_sprite = dic["openMusicSprite"], });
        m_musicButtons.Add(false, new SettingButton { m_button = dic["openMusicSprite"], m_label = dic["closeMusicLabel"], m_sprite = dic["closeMusicSprite"], });

        UIEventListener.Get(m_musicButtons[true].m_button).onClick = OnClickOpenMusic;
        UIEventListener.Get(m_musicButtons[false].m_button).onClick = OnClickCloseMusic;

        // Each language entry takes its button, label and sprite from the child named after the
        // language, plus that name with Label and with Sprite appended.
        m_languageButtons.Add(LanguageType.ENGLISH, new SettingButton { m_button = dic["english"], m_label = dic["englishLabel"], m_sprite = dic["englishSprite"], });
        m_languageButtons.Add(LanguageType.ITALIAN, new SettingButton { m_button = dic["Italian"], m_label = dic["ItalianLabel"], m_sprite = dic["ItalianSprite"], });
        m_languageButtons.Add(LanguageType.SPANISH, new SettingButton { m_button = dic["Spanish"], m_label = dic["SpanishLabel"], m_sprite = dic["SpanishSprite"], });
        m_languageButtons.Add(LanguageType.ARABIC, new SettingButton { m_button = dic["Arabic"], m_label = dic["ArabicLabel"], m_sprite = dic["ArabicSprite"], });
        m_languageButtons.Add(LanguageType.PORTUGUESE, new SettingButton { m_button = dic["Portuguese"], m_label = dic["PortugueseLabel"], m_sprite = dic["PortugueseSprite"], });
        m_languageButtons.Add(LanguageType.GERMAN, new SettingButton { m_button = dic["German"], m_label = dic["GermanLabel"], m_sprite = dic["GermanSprite"], });
        m_languageButtons.Add(LanguageType.RUSSIAN, new SettingButton { m_button = dic["Russian"], m_label = dic["RussianLabel"], m_sprite = dic["RussianSprite"], });
        m_languageButtons.Add(LanguageType.JAPANESE, new SettingButton { m_button = dic["Japanese"], m_label = dic["JapaneseLabel"], m_sprite = dic["JapaneseSprite"], });
        m_languageButtons.Add(LanguageType.KOREAN, new SettingButton { m_button = dic["Korean"], m_label = dic["KoreanLabel"], m_sprite = dic["KoreanSprite"], });
        m_languageButtons.Add(LanguageType.FRENCH, new SettingButton { m_button = dic["French"], m_label = dic["FrenchLabel"], m_sprite = dic["FrenchSprite"], });
        m_languageButtons.Add(LanguageType.CHINESE, new SettingButton { m_button = dic["Chinese"], m_label = dic["ChineseLabel"], m_sprite = dic["ChineseSprite"], });
        m_languageButtons.Add(LanguageType.TRADITIONALCHINESE, new SettingButton { m_button = dic["TraditionalChinese"], m_label = dic["TraditionalChineseLabel"], m_sprite = dic["TraditionalChineseSprite"], });
        m_languageButtons.Add(LanguageType.Turkish, new SettingButton { m_button = dic["Turkish"], m_label = dic["TurkishLabel"], m_sprite = dic["TurkishSprite"], });
        m_languageButtons.Add(LanguageType.Hindi, new SettingButton { m_button = dic["Hindi"], m_label = dic["HindiLabel"], m_sprite = dic["HindiSprite"], });


        // Each handler plays the click sound and raises a language event. The highlight changes
        // only when that event is handled in OperateEvent.
        UIEventListener.Get(m_languageButtons[LanguageType.ENGLISH].m_button).onClick = OnClickEnglish;
        UIEventListener.Get(m_languageButtons[LanguageType.ITALIAN].m_button).onClick = OnClickItalian;
        UIEventListener.Get(m_languageButtons[LanguageType.SPANISH].m_button).onClick = OnClickSpanish;
        UIEventListener.Get(m_languageButtons[LanguageType.ARABIC].m_button).onClick = OnClickArabic;
        UIEventListener.Get(m_languageButtons[LanguageType.PORTUGUESE].m_button).onClick = OnClickPortuguese;
        UIEventListener.Get(m_languageButtons[LanguageType.GERMAN].m_button).onClick = OnClickGerman;
        UIEventListener.Get(m_languageButtons[LanguageType.RUSSIAN].m_button).onClick = OnClickRussian;
        UIEventListener.Get(m_languageButtons[LanguageType.JAPANESE].m_button).onClick = OnClickJapanese;
        UIEventListener.Get(m_languageButtons[LanguageType.KOREAN].m_button).onClick = OnClickKorean;
        UIEventListener.Get(m_languageButtons[LanguageType.FRENCH].m_button).onClick = OnClickFrench;
        UIEventListener.Get(m_languageButtons[LanguageType.CHINESE].m_button).onClick = OnClickChinese;
        UIEventListener.Get(m_languageButtons[LanguageType.TRADITIONALCHINESE].m_button).onClick = OnClickTraditionalchinese;
        UIEventListener.Get(m_languageButtons[LanguageType.Turkish].m_button).onClick = OnClickTurkish;
        UIEventListener.Get(m_languageButtons[LanguageType.Hindi].m_button).onClick = OnClickHindi;

        // m_musicLabel and musicLabel wrap the same child: one keeps its UILabel for text, the
        // other its GameObject for positioning.
        m_musicLabel = dic["musicLabel"].GetComponent<UILabel>();

        m_languageLabel = dic["languageLabel"].GetComponent<UILabel>();
        m_closeButton = dic["CloseButton"];
        UIEventListener.Get(m_closeButton).onClick = OnClickCloseButton;




        musicLabel = dic["musicLabel"];
        Restore = dic["Restore"];
        RestoreBtn = dic["RestoreBtn"];

        UIEventListener.Get(RestoreBtn.gameObject).onClick = OnClickRestoreBtn;
        // Moves the music label to x = 0 within its parent while keeping its current y and z.
        musicLabel.transform.localPosition = new Vector3(0, musicLabel.transform.localPosition.y, musicLabel.transform.localPosition.z);
        // The restore button starts hidden each time the view is built.
        RestoreBtn.gameObject.SetActive(false);
        return m_gameObject;
    }

    /// <summary>
    /// Called on each opening to match the stored settings: highlight and labels from the current
    /// language, and the music toggle from IsAudioOpen. Unlike the audio event path, it does not
    /// set AudioListener.volume.
    /// </summary>
    public void ViewOpen()
    {
        RefreshLanguageButtons(GetLanguageDataModule.CurrentLanguage);
        OnLanguageChange(GetLanguageDataModule.CurrentLanguage);
        RefreshMusic(ModuleManager.GetExcelDataModule().IsAudioOpen);
    }

    public void ViewClose()
    {
    }

    /// <summary>
    /// Subscribes this view to the two event IDs that its own click handlers raise, so OperateEvent
    /// receives them.
    /// </summary>
    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_LANGUAGE, this);
        eventSystem.EventRegister((int)ZEventType.CC_REFRESH_AUDIO, this);
    }

    /// <summary>
    /// The null check drops events that arrive before ViewInit has built the window, since every
    /// refresh touches objects created there.
    /// </summary>
    public void OperateEvent(ZEventData eventObject)
    {
        if (m_gameObject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)ZEventType.CC_REFRESH_LANGUAGE:
                // Unboxing cast: the payload must hold a LanguageType, as OnLanguageEvent sends,
                // or the cast throws InvalidCastException.
                LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                RefreshLanguageButtons(languageType);
                OnLanguageChange(languageType);
                break;
            case (int)ZEventType.CC_REFRESH_AUDIO:
                bool isMusic = (bool)eventObject.m_eventObject;
                // Sets Unity's global listener volume, so every sound is muted at 0 and restored
                // at 1, not only music.
                AudioListener.volume = isMusic == true ? 1 : 0;
                RefreshMusic((bool)eventObject.m_eventObject);
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Shows exactly one highlight when languageType is a key in the map. For a language with no
    /// entry, every sprite is hidden.
    /// </summary>
    private void RefreshLanguageButtons(LanguageType languageType)
    {
        foreach (KeyValuePair<LanguageType, SettingButton> kv in m_languageButtons)
        {
            if (kv.Key == languageType)
            {
                kv.Value.m_sprite.SetActive(true);
            }
            else
            {
                kv.Value.m_sprite.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Raises the language event instead of refreshing here, so this view and every other listener
    /// registered for CC_REFRESH_LANGUAGE are updated through the same path.
    /// </summary>
    private void OnLanguageEvent(LanguageType languageType)
    {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_LANGUAGE, languageType));
    }

    /// <summary>
    /// With the two keys true and false, exactly one sprite is active afterwards. For isOpen true,
    /// the open sprite shows and the close sprite hides.
    /// </summary>
    private void RefreshMusic(bool isOpen)
    {
        foreach (KeyValuePair<bool, SettingButton> kv in m_musicButtons)
        {
            if (kv.Key == isOpen)
            {
                kv.Value.m_sprite.SetActive(true);
            }
            else
            {
                kv.Value.m_sprite.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The boolean payload is what OperateEvent unboxes to pick the volume, 1 for true and 0 for
    /// false.
    /// </summary>
    private void OnMusicEvent(bool isOpen)
    {
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_AUDIO, isOpen));
    }

    /// <summary>
    /// Returns early when ViewTools.ShowConnectTips() reports true. Otherwise it only writes a
    /// debug log line.
    /// </summary>
    private void OnClickRestoreBtn(GameObject obj)
    {
        if (ViewTools.ShowConnectTips())
        {
            return;
        }
        Debug.Log("onclick restore btn ");
    }

    /// <summary>
    /// Reached by clicking the sprite shown while audio is off. It raises the audio event with
    /// true, then plays the click sound and sends the UI_Tap_voiceon analytics message.
    /// </summary>
    private void OnClickOpenMusic(GameObject obj)
    {
        OnMusicEvent(true);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_voiceon);
    }

    /// <summary>
    /// Reached by clicking the sprite shown while audio is on. It raises the audio event with false
    /// and sends the UI_Tap_voiceoff analytics message.
    /// </summary>
    private void OnClickCloseMusic(GameObject obj)
    {
        OnMusicEvent(false);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_voiceoff);
    }

    /// <summary>
    /// All fourteen language handlers share this shape: click sound first, then a
    /// CC_REFRESH_LANGUAGE event carrying their own language.
    /// </summary>
    private void OnClickEnglish(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.ENGLISH);
    }

    private void OnClickItalian(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.ITALIAN);
    }

    private void OnClickSpanish(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.SPANISH);
    }

    private void OnClickArabic(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.ARABIC);
    }

    private void OnClickPortuguese(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.PORTUGUESE);
    }

    private void OnClickGerman(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.GERMAN);
    }

    private void OnClickRussian(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.RUSSIAN);
    }

    private void OnClickJapanese(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.JAPANESE);
    }

    private void OnClickKorean(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.KOREAN);
    }

    private void OnClickFrench(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.FRENCH);
    }

    private void OnClickChinese(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.CHINESE);
    }
    private void OnClickTraditionalchinese(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.TRADITIONALCHINESE);
    }

    private void OnClickTurkish(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.Turkish);
    }
    private void OnClickHindi(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        OnLanguageEvent(LanguageType.Hindi);
    }




    /// <summary>
    /// Closes by ViewNames.SETTING, the same name GetName reports for this view.
    /// </summary>
    private void OnClickCloseButton(GameObject obj)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1.0f);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.SETTING);
    }


    /// <summary>
    /// The four label setters each read one text ID through LanguageManager and are run together by
    /// OnLanguageChange.
    /// </summary>
    private void SetMusicLabel()
    {
        m_musicLabel.text = LanguageManager.GetInfoByID(13);
    }

    private void SetLanguageLabel()
    {
        m_languageLabel.text = LanguageManager.GetInfoByID(14);
    }

    private void SetOpenMusicLabel()
    {
        // GetComponent runs on every call because the button stores the label's GameObject, not
        // its UILabel.
        m_musicButtons[true].m_label.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(15);
    }

    private void SetCloseMusicLabel()
    {
        m_musicButtons[false].m_label.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(16);
    }

    /// <summary>
    /// Rewrites all four texts. The languageType argument is not read; each text comes only from
    /// LanguageManager.GetInfoByID.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType)
    {
        SetMusicLabel();
        SetLanguageLabel();
        SetOpenMusicLabel();
        SetCloseMusicLabel();
    }

}
