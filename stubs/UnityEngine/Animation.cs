// Stands in for Animator, Animation/AnimationState and ParticleSystem: they keep the state the code sets
// (current state, parameters, speed, playing); nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
        internal string m_stateName;
        internal float m_normalizedTime;

        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_stateName = stateName;
            m_normalizedTime = normalizedTime;
        }

        public void SetTrigger(string name)
        {
            m_parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            m_parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            m_parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_parameters[name] = value;
        }

    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        private string m_playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!m_states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    state.name = name;
                    m_states[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return m_playing != null; }
        }

        public bool Play()
        {
            m_playing = "default";
            return true;
        }

        public bool Play(string animation)
        {
            m_playing = animation;
            return true;
        }

        public void Stop()
        {
            m_playing = null;
        }
    }

    // Playing from Play() or from activation (play on awake) until Stop() or deactivation.
    public class ParticleSystem : Component
    {
        private bool m_playing;

        public float duration { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;

        public bool isPlaying
        {
            get { return m_playing; }
        }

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

        public void Play(bool withChildren)
        {
            Play();
            if (withChildren)
            {
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
                {
                    ps.Play();
                }
            }
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void Clear()
        {
        }

    }
}
