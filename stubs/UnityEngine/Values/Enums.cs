// Stands in for Unity's value types: the engine enums (KeyCode, TouchPhase, SystemLanguage, Space, ...).
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        B = 98,
        C = 99,
        I = 105,
        U = 117,
    }

    /// <summary>
    /// Unity's Stationary phase, value 2, has no member here, so a phase cast from 2 has no name.
    /// </summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public enum SystemLanguage
    {
        Arabic = 1,
        Chinese = 6,
        English = 10,
        French = 14,
        German = 15,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Portuguese = 28,
        Russian = 30,
        Spanish = 34,
        Turkish = 37,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum TextureFormat
    {
        ARGB32 = 5,
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
