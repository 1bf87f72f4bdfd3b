/*
 * Static pass-throughs to Unity's PlayerPrefs, so all save data goes through one class. Each
 * getter returns its default argument when the key is absent.
 */
using UnityEngine;

/// <summary>
/// The game's key/value save data, kept in PlayerPrefs. Bools are stored as the ints 1 and 0.
/// </summary>
public static class ModulePrefs
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static float Getfloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void Setfloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        // Only a stored 1 reads as true, so a stored 2 reads false. A missing key returns the
        // default, mapped to 1 or 0 before the compare.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
