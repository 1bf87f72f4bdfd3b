using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that isn't a MonoBehaviour, on a persistent host object made on first
/// use. Coroutines are grouped by type: several can run under one type, RemoveCoroutine stops all
/// of them, and a finished one leaves its group.
/// </summary>
public static class ZCoroutineController
{
    // the MonoBehaviour the coroutines run on
    private class ZCoroutineHost : MonoBehaviour
    {
    }

    // one running coroutine; m_coroutine is set once it has started
    private class CoroutineEntry
    {
        public Coroutine m_coroutine;
    }

    private static ZCoroutineHost m_host;
    private static Dictionary<ZCoroutineType, List<CoroutineEntry>> m_coroutines = new Dictionary<ZCoroutineType, List<CoroutineEntry>>();

    public static void CoroutineInit(ZCoroutineType type, IEnumerator routine)
    {
        ZCoroutineHost host = GetHost();
        List<CoroutineEntry> entries;
        if (!m_coroutines.TryGetValue(type, out entries))
        {
            entries = new List<CoroutineEntry>();
            m_coroutines.Add(type, entries);
        }
        // added before it starts, because a routine may end within StartCoroutine
        CoroutineEntry entry = new CoroutineEntry();
        entries.Add(entry);
        Coroutine coroutine = host.StartCoroutine(Run(entries, entry, routine));
        if (entries.Contains(entry))
        {
            entry.m_coroutine = coroutine;
        }
    }

    public static void RemoveCoroutine(ZCoroutineType type)
    {
        List<CoroutineEntry> entries;
        if (!m_coroutines.TryGetValue(type, out entries))
        {
            return;
        }
        CoroutineEntry[] stopping = entries.ToArray();
        entries.Clear();
        for (int i = 0; i < stopping.Length; i++)
        {
            if (stopping[i].m_coroutine != null && m_host != null)
            {
                m_host.StopCoroutine(stopping[i].m_coroutine);
            }
        }
    }

    // steps the routine itself, so that stopping this coroutine stops the routine too
    private static IEnumerator Run(List<CoroutineEntry> entries, CoroutineEntry entry, IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            yield return routine.Current;
        }
        entries.Remove(entry);
    }

    private static ZCoroutineHost GetHost()
    {
        if (m_host == null)
        {
            // a new host (first use, or the old one was destroyed) runs nothing yet
            m_coroutines.Clear();
            GameObject go = new GameObject("ZCoroutineController");
            Object.DontDestroyOnLoad(go);
            m_host = go.AddComponent<ZCoroutineHost>();
        }
        return m_host;
    }
}
