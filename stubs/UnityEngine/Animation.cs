// Stands in for Animator, Animation/AnimationState and ParticleSystem: the Animator keeps the speed and the
// particles their playing state that the code sets; nothing animates.
namespace UnityEngine
{
    public class Animator : Behaviour
    {

        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }
    }

    public class AnimationState
    {
        public float speed { set { } }
    }

    public class Animation : Behaviour
    {
        public AnimationState this[string name]
        {
            get { return new AnimationState(); }
        }

        public bool Play(string animation)
        {
            return true;
        }
    }

    // Playing from Play() or from activation (play on awake) until Stop() or deactivation.
    public class ParticleSystem : Component
    {
        private bool m_playing;

        public float duration { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;

        internal override void Reconcile(bool goActive)
        {
            if (goActive && !m_playing)
            {
                Play();
            }
            else if (!goActive)
            {
                m_playing = false;
            }
        }

        public void Play()
        {
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}
