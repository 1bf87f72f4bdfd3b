// Stands in for AudioClip, AudioSource and AudioListener: they keep what the code sets; nothing sounds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }

    }

    public class AudioSource : Behaviour
    {
        private bool m_playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public void Play()
        {
            m_playing = clip != null;
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
