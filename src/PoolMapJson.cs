using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map pieces preloaded by Loading, keyed by file name without the "MapJsonFile/" folder.
/// </summary>
public static class PoolMapJson
{
    public static Dictionary<string, TextAsset> dicMapJson = new Dictionary<string, TextAsset>();
}
