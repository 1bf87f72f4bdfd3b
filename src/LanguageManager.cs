/*
 * Resolves localized text by ID and picks an initial language from the device on first launch.
 * GetInfoByID reads one row of the language comparison table and returns the column for the
 * requested language. Its one-argument overload uses the current language stored in the language
 * data module. SetLanguageForFirstLogin maps the system language to a LanguageType, announces it
 * through a CC_REFRESH_LANGUAGE event and clears the first-login flag.
 */
using UnityEngine;
using LocalModels.Bean;

/// <summary>
/// 多语言管理器（获取多语言数据）
/// </summary>
public class LanguageManager {



    /// <summary>
    /// 多语言数据模块
    /// </summary>
    private static LanguageDataModule GetLanguageDataModule
    {
        // Fetched anew on each access rather than cached, so it always reflects the module
        // currently registered.
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE); }
    }


    /// <summary>
    /// 获得多语言信息
    /// </summary>
    /// <param name="languageType"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetInfoByID(LanguageType languageType, int id)
    {
        // Every branch of the switch below overwrites this, so the empty initial value is never
        // what gets returned.
        string result = string.Empty;
        Language_ComparisonTable comparisonTable = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetLanguage_ComparisonTableModelInstance().GetElementById(id);
        if (comparisonTable == null)
        {
            // A missing ID returns a message ending with the ID instead of null or an exception,
            // so callers still receive a string.
            return "无此多语言，请检查一下配置文件 : " + id;
        }
        // Each language type reads its own column, with Hindi reading the india column, and any
        // type without a case falls back to english. A blank cell is returned as it is, with no
        // fallback.
        switch (languageType)
        {
            case LanguageType.ENGLISH:
                result = comparisonTable.english;
                break;
            case LanguageType.CHINESE:
                result = comparisonTable.chinese;
                break;
            case LanguageType.ITALIAN:
                result = comparisonTable.italian;
                break;
            case LanguageType.SPANISH:
                result = comparisonTable.spanish;
                break;
            case LanguageType.ARABIC:
                result = comparisonTable.arabic;
                break;
            case LanguageType.PORTUGUESE:
                result = comparisonTable.portuguese;
                break;
            case LanguageType.GERMAN:
                result = comparisonTable.german;
                break;
            case LanguageType.RUSSIAN:
                result = comparisonTable.russian;
                break;
            case LanguageType.JAPANESE:
                result = comparisonTable.japanese;
                break;
            case LanguageType.KOREAN:
                result = comparisonTable.korean;
                break;
            case LanguageType.FRENCH:
                result = comparisonTable.french;
                break;
            case LanguageType.TRADITIONALCHINESE:
                result = comparisonTable.traditionalchinese;
                break;
            case LanguageType.Turkish:
                result = comparisonTable.turkish;
                break;
            case LanguageType.Hindi:
                result = comparisonTable.india;
                break;
            default:
                result = comparisonTable.english;
                break;
        }
        return result;
    }

    /// <summary>
    /// 通过ID号 获得多语言
    /// </summary>
    /// <param name="id">ID号</param>
    public static string GetInfoByID(int id)
    {

        // Uses CurrentLanguage as it stands at call time, so text fetched before a language change
        // is not updated by this call.
        return GetInfoByID(GetLanguageDataModule.CurrentLanguage, id);
    }

    //获取设备所使用的系统语言
    private static SystemLanguage GetSystemLanguage()
    {
        // Application.systemLanguage reports the device's OS language as a SystemLanguage value.
        return Application.systemLanguage;

    }

    /// <summary>
    /// 开机第一次启动时的多语言
    /// </summary>
    public static void SetLanguageForFirstLogin()
    {
        // Runs only while IsFirstLogin is set, and the flag is cleared at the end, so later calls
        // do nothing.
        if (GetLanguageDataModule.IsFirstLogin)
        {
            LanguageType _currentLanguageType = LanguageType.ENGLISH;
            // Both Chinese and ChineseSimplified map to CHINESE, and ChineseTraditional maps to
            // TRADITIONALCHINESE. Any language without a case, such as Dutch, gets ENGLISH, which
            // is also the initial value.
            switch (GetSystemLanguage())
            {
                case SystemLanguage.English:
                    _currentLanguageType = LanguageType.ENGLISH;
                    break;
                case SystemLanguage.Italian:
                    _currentLanguageType = LanguageType.ITALIAN;
                    break;
                case SystemLanguage.Spanish:
                    _currentLanguageType = LanguageType.SPANISH;
                    break;
                case SystemLanguage.Arabic:
                    _currentLanguageType = LanguageType.ARABIC;
                    break;
                case SystemLanguage.Portuguese:
                    _currentLanguageType = LanguageType.PORTUGUESE;
                    break;
                case SystemLanguage.Chinese:
                    _currentLanguageType = LanguageType.CHINESE;
                    break;
                case SystemLanguage.ChineseSimplified:
                    _currentLanguageType = LanguageType.CHINESE;
                    break;
                case SystemLanguage.German:
                    _currentLanguageType = LanguageType.GERMAN;
                    break;
                case SystemLanguage.Russian:
                    _currentLanguageType = LanguageType.RUSSIAN;
                    break;
                case SystemLanguage.Japanese:
                    _currentLanguageType = LanguageType.JAPANESE;
                    break;
                case SystemLanguage.Korean:
                    _currentLanguageType = LanguageType.KOREAN;
                    break;
                case SystemLanguage.French:
                    _currentLanguageType = LanguageType.FRENCH;
                    break;
                case SystemLanguage.ChineseTraditional:
                    _currentLanguageType = LanguageType.TRADITIONALCHINESE;
                    break;
                case SystemLanguage.Turkish:
                    _currentLanguageType = LanguageType.Turkish;
                    break;
                default: _currentLanguageType = LanguageType.ENGLISH;
                    break;
            }

            //修改当前语言
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)ZEventType.CC_REFRESH_LANGUAGE, _currentLanguageType));
            // The language is changed by the event rather than by writing CurrentLanguage here,
            // and the flag is cleared only after the event has been dispatched.
            GetLanguageDataModule.IsFirstLogin = false;
        }

    }

}
