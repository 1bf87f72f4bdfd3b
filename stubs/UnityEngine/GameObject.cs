// Stands in for UnityEngine.GameObject: components, active state (driving OnEnable/OnDisable), tag,
// layer, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_live;          // in the running scene (false for prefab templates)
        internal bool m_dontDestroy;
        internal bool m_destroying;
        private string m_tag = "Untagged";
        private int m_layer;

        public GameObject(string name)
        {
            this.name = name;
            m_live = !EngineHost.s_buildingTemplate;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (m_live)
            {
                EngineHost.s_objects.Add(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public string tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        public int layer
        {
            get { return m_layer; }
            set { m_layer = value; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = m_transform.m_parent;
                return m_activeSelf && (p == null || p.m_gameObject.activeInHierarchy);
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            m_activeSelf = value;
            EngineHost.Refresh(this);
        }

        public bool CompareTag(string tag)
        {
            return m_tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return m_transform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_required) == null)
                {
                    AddComponent(req.m_required);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (m_live)
            {
                EngineHost.RegisterLive(c);
                if (!EngineHost.s_deferActivation)
                {
                    c.Reconcile(activeInHierarchy);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T && !c.m_destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T && !c.m_destroyed)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectComponents(typeof(T), list, includeInactive, false);
            return list.Count > 0 ? (T)(object)list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectComponents(typeof(T), list, includeInactive, false);
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                result[i] = (T)(object)list[i];
            }
            return result;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                Component c = t.m_gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        // Depth first: this object's components, then each child's subtree.
        internal void CollectComponents(Type type, List<Component> list, bool includeInactive, bool selfOnly)
        {
            if (!selfOnly && !includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                {
                    list.Add(c);
                }
            }
            if (selfOnly)
            {
                return;
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.m_gameObject.CollectComponents(type, list, includeInactive, false);
            }
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!EngineHost.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage: nothing on " + name + " takes " + methodName);
            }
        }

        // Active live objects only; a name with '/' is a path.
        public static GameObject Find(string name)
        {
            string first = name;
            string rest = null;
            string trimmed = name.StartsWith("/") ? name.Substring(1) : name;
            int slash = trimmed.IndexOf('/');
            if (slash >= 0)
            {
                first = trimmed.Substring(0, slash);
                rest = trimmed.Substring(slash + 1);
            }
            foreach (GameObject go in EngineHost.s_objects)
            {
                if (go.m_destroyed || go.name != first || !go.activeInHierarchy)
                {
                    continue;
                }
                if (name.StartsWith("/") && go.m_transform.m_parent != null)
                {
                    continue;
                }
                if (rest == null)
                {
                    return go;
                }
                Transform t = go.m_transform.Find(rest);
                if (t != null && t.m_gameObject.activeInHierarchy)
                {
                    return t.m_gameObject;
                }
            }
            return null;
        }
    }
}
