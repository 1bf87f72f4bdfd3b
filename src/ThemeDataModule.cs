/*
 * Keeps per-theme unlock and trial counts and the selected theme, loaded from prefs once in the
 * constructor for every Theme_sheet row. Later changes go through SaveThemeData, which updates the
 * dictionary and prefs together. The selection changes only through the CC_CHANGE_THEME event and
 * is written to prefs at once.
 */
using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// 主题数据层: themes from Theme_sheet, their unlock and trial state and the selected theme, kept in prefs.
/// </summary>
public class ThemeDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// Keys get the theme ID appended, so ID 3 gives "Prefs_ThemeUnlock_3".
    /// </summary>
    private const string Prefs_ThemeUnlock_ = "Prefs_ThemeUnlock_";
    private const string Prefs_ThemeTryTimes_ = "Prefs_ThemeTryTimes_";
    private const string Prefs_CurTheme = "Prefs_CurTheme";

    /// <summary>
    /// 主题存档
    /// </summary>
    public class ThemeDataInfo
    {
        public ThemeType type;
        public int tryTimes;
        public int unlockState;     // 1 = unlocked
    }

    public Dictionary<ThemeType, ThemeDataInfo> themeDataDic = new Dictionary<ThemeType, ThemeDataInfo>();
    public ThemeType curThemeType;

    public ThemeDataModule()
    {
        IList<Theme_sheet> listTheme = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetTheme_sheetModelInstance().GetAllElements();
        for (int i = 0; i < listTheme.Count; i++)
        {
            ThemeDataInfo info = new ThemeDataInfo();
            info.type = (ThemeType)listTheme[i].ID;
            // a theme that costs nothing is unlocked from the start
            int defUnlock = listTheme[i].unlockCost == 0 ? 1 : 0;
            // A saved value overrides that default either way.
            info.unlockState = ModulePrefs.GetInt(Prefs_ThemeUnlock_ + listTheme[i].ID, defUnlock);
            info.tryTimes = ModulePrefs.GetInt(Prefs_ThemeTryTimes_ + listTheme[i].ID, 0);
            themeDataDic[info.type] = info;
        }
        // Point is the selection when nothing is saved; it is not checked against the unlock
        // state.
        curThemeType = (ThemeType)ModulePrefs.GetInt(Prefs_CurTheme, (int)ThemeType.Point);
    }

    public bool IsUnlockTheme(ThemeType mType)
    {
        // Throws for a type that had no Theme_sheet row, since the dictionary indexer is used.
        return themeDataDic[mType].unlockState == 1;
    }

    public void SaveThemeData(ThemeDataInfo mInfo)
    {
        themeDataDic[mInfo.type] = mInfo;
        ModulePrefs.SetInt(Prefs_ThemeUnlock_ + (int)mInfo.type, mInfo.unlockState);
        ModulePrefs.SetInt(Prefs_ThemeTryTimes_ + (int)mInfo.type, mInfo.tryTimes);
    }

    public ThemeDataInfo GetCurThemeData()
    {
        return themeDataDic[curThemeType];
    }

    public void SaveCurThemeData()
    {
        // The object from GetCurThemeData is the dictionary's own entry, so edits to it show at
        // once but reach prefs only through this save.
        SaveThemeData(GetCurThemeData());
    }

    /// <summary>
    /// 当前主题能否开始游戏 (a trial is checked by the caller first)
    /// </summary>
    public bool IsCanCurPlayTheme()
    {
        return IsUnlockTheme(curThemeType);
    }

    public string GetName()
    {
        return DataNames.Theme;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)ZEventType.CC_CHANGE_THEME, this);
    }

    public void OperateEvent(ZEventData eventObject)
    {
        if (eventObject.m_eventId == (int)ZEventType.CC_CHANGE_THEME)
        {
            // Unboxes the event object as ThemeType and stores it without checking the unlock
            // state.
            curThemeType = (ThemeType)eventObject.m_eventObject;
            ModulePrefs.SetInt(Prefs_CurTheme, (int)curThemeType);
        }
    }
}
