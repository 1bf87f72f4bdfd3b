// Stands in for UnityEngine.Component, Behaviour and MonoBehaviour: component access, enabled state,
// lifecycle bookkeeping, coroutines and Invoke by method name.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.m_transform; }
        }

        public override string name
        {
            get { return m_gameObject != null ? m_gameObject.name : base.name; }
            set
            {
                if (m_gameObject != null)
                {
                    m_gameObject.name = value;
                }
            }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_gameObject.CompareTag(tag);
        }

        // Called when the owner becomes (in)active in the hierarchy, when it is live.
        internal virtual void Reconcile(bool goActive)
        {
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        /// <summary>
        /// Unlike Unity, this stub has no single-result overload that takes includeInactive; this
        /// form leaves out inactive children, as Unity's default does.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (m_gameObject != null && m_gameObject.m_live && !m_destroyed)
                {
                    Reconcile(m_gameObject.activeInHierarchy);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_isActiveEnabled;   // OnEnable was sent and OnDisable not yet

        // Awake once when first active, then OnEnable/OnDisable as active && enabled changes.
        internal override void Reconcile(bool goActive)
        {
            if (m_destroyed)
            {
                return;
            }
            if (goActive && !m_awoken)
            {
                m_awoken = true;
                EngineHost.CallLifecycle(this, "Awake");
                if (m_destroyed)
                {
                    return;
                }
                goActive = m_gameObject.activeInHierarchy;
            }
            bool want = goActive && m_enabled;
            if (want && !m_isActiveEnabled)
            {
                m_isActiveEnabled = true;
                if (!m_started)
                {
                    EngineHost.s_startQueue.Add(this);
                }
                EngineHost.CallLifecycle(this, "OnEnable");
            }
            else if (!want && m_isActiveEnabled)
            {
                m_isActiveEnabled = false;
                EngineHost.CallLifecycle(this, "OnDisable");
            }
            if (!goActive)
            {
                EngineHost.StopCoroutines(this, null);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = EngineHost.CallMethod(this, methodName, value, value != null) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: " + methodName + " is no coroutine");
                return null;
            }
            return EngineHost.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            EngineHost.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            EngineHost.StopCoroutines(this, c => c.m_methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.AddInvoke(this, methodName, time, repeatRate);
        }

        /// <summary>
        /// Only the by-name form exists here, while Unity also has a parameterless CancelInvoke
        /// that stops all of the behaviour's Invokes; a null name here matches every entry of this
        /// behaviour.
        /// </summary>
        public void CancelInvoke(string methodName)
        {
            EngineHost.CancelInvokes(this, methodName);
        }

        /// <summary>
        /// Unity also has a parameterless IsInvoking; here a null name reports whether any Invoke
        /// of this behaviour is still pending.
        /// </summary>
        public bool IsInvoking(string methodName)
        {
            return EngineHost.IsInvoking(this, methodName);
        }
    }
}
