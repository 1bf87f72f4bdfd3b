using UnityEngine;

/// <summary>
/// Plays the game's sounds. One persistent manager, made on first use, with two channels: one-shot
/// effects, and the looping sound channel that StopSound stops. Clips are loaded by Resources
/// path through LoadManager.
/// </summary>
public class ZAudioManager : MonoBehaviour
{
    private static ZAudioManager m_instance;

    private AudioSource m_effectSource;
    private AudioSource m_soundSource;

    public static ZAudioManager Instantiate()
    {
        if (m_instance == null)
        {
            GameObject go = new GameObject("ZAudioManager");
            DontDestroyOnLoad(go);
            m_instance = go.AddComponent<ZAudioManager>();
            m_instance.m_effectSource = go.AddComponent<AudioSource>();
            m_instance.m_soundSource = go.AddComponent<AudioSource>();
        }
        return m_instance;
    }

    public void PlayEffectAudio(string path, float volume = 1f)
    {
        AudioClip clip = LoadManager.Load<AudioClip>(path);
        m_effectSource.PlayOneShot(clip, volume);
    }

    /// <summary>
    /// Stops the looping sound channel; one-shot effects play on.
    /// </summary>
    public void StopSound()
    {
        m_soundSource.Stop();
    }
}
