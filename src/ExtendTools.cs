using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers: play the tween of a transform (from its start by default), colours from hex,
/// and list extensions.
/// </summary>
public static class ExtendTools
{
    public static void TweenScalePlay(this Transform target, bool forward = true, EventDelegate onFinished = null, bool reset = true)
    {
        PlayTween(target.GetComponent<TweenScale>(), forward, onFinished, reset);
    }

    public static void TweenAlphaPlay(this Transform target, bool forward = true, EventDelegate onFinished = null, bool reset = true)
    {
        PlayTween(target.GetComponent<TweenAlpha>(), forward, onFinished, reset);
    }

    public static void TweenPosPlay(this Transform target, bool forward = true, EventDelegate onFinished = null, bool reset = true)
    {
        PlayTween(target.GetComponent<TweenPosition>(), forward, onFinished, reset);
    }

    public static void TweenColorPlay(this Transform target, bool forward = true, EventDelegate onFinished = null, bool reset = true)
    {
        PlayTween(target.GetComponent<TweenColor>(), forward, onFinished, reset);
    }

    // plays the tween (from its start when reset); onFinished, if given, is its finish callback
    private static void PlayTween(UITweener tween, bool forward, EventDelegate onFinished, bool reset)
    {
        if (reset)
        {
            tween.ResetToBeginning();
        }
        if (onFinished != null)
        {
            tween.SetOnFinished(onFinished);
        }
        tween.Play(forward);
    }

    /// <summary>
    /// "RRGGBBAA" to a colour.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        float r = HexByte(hex, 0);
        float g = HexByte(hex, 2);
        float b = HexByte(hex, 4);
        float a = HexByte(hex, 6);
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    private static int HexByte(string hex, int start)
    {
        return int.Parse(hex.Substring(start, 2), System.Globalization.NumberStyles.HexNumber);
    }

    public static List<T> KToList<T>(this IEnumerable<T> source)
    {
        return new List<T>(source);
    }

    /// <summary>
    /// "1;2;3" to the ints 1, 2, 3; empty parts are skipped.
    /// </summary>
    public static List<int> ListStringToInt(this string text, char separator)
    {
        List<int> ints = new List<int>();
        string[] parts = text.Split(new char[] { separator }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < parts.Length; i++)
        {
            ints.Add(int.Parse(parts[i]));
        }
        return ints;
    }

    /// <summary>
    /// "0.5;1.5" to the floats 0.5, 1.5; empty parts are skipped.
    /// </summary>
    public static List<float> ListStringToFloat(this string text, char separator)
    {
        List<float> floats = new List<float>();
        string[] parts = text.Split(new char[] { separator }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < parts.Length; i++)
        {
            floats.Add(float.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture));
        }
        return floats;
    }

    /// <summary>
    /// A random index, each index as likely as its weight.
    /// </summary>
    public static int ListIntRandIndexForWeight(this List<int> weights)
    {
        int total = 0;
        for (int i = 0; i < weights.Count; i++)
        {
            total += weights[i];
        }
        int pick = Random.Range(0, total);
        for (int i = 0; i < weights.Count; i++)
        {
            if (pick < weights[i])
            {
                return i;
            }
            pick -= weights[i];
        }
        return weights.Count - 1;
    }
}
