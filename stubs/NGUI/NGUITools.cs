// Stands in for NGUI's NGUITools: the two helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            SetLayer(child.gameObject, layer);
        }
    }

    // In a player NGUI destroys at the end of the frame.
    public static void DestroyImmediate(Object obj)
    {
        if (obj != null)
        {
            Object.Destroy(obj);
        }
    }
}
