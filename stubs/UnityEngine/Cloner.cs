// Not a Unity type: Object.Instantiate's deep copy of a GameObject hierarchy and its components' fields,
// with references into the copied hierarchy pointing into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        public static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null)
            {
                throw new ArgumentException("Instantiate: the original is null");
            }
            Component comp = original as Component;
            GameObject source = comp != null ? comp.m_gameObject : original as GameObject;
            if (source == null)
            {
                // An asset (Material, Texture, ...): a shallow copy.
                MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
                Object copy = (Object)clone.Invoke(original, null);
                copy.m_destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool building = EngineHost.s_buildingTemplate;
            EngineHost.s_buildingTemplate = false;
            GameObject root;
            try
            {
                root = CreateShell(source, map);
            }
            finally
            {
                EngineHost.s_buildingTemplate = building;
            }
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, true);
                }
            }
            root.name = source.name + "(Clone)";
            Transform t = root.m_transform;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            // Without a parent (or asked to) the copy keeps the original's world position and rotation.
            if ((worldPositionStays || parent == null) && position == null)
            {
                t.position = source.m_transform.position;
                t.rotation = source.m_transform.rotation;
            }
            if (position != null)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            EngineHost.Refresh(root);
            return (Object)map[original];
        }

        private static GameObject CreateShell(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name);
            map[src] = dst;
            dst.m_activeSelf = src.m_activeSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            Transform st = src.m_transform;
            Transform dt = dst.m_transform;
            dt.m_localPosition = st.m_localPosition;
            dt.m_localRotation = st.m_localRotation;
            dt.m_localScale = st.m_localScale;
            map[st] = dt;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = dst;
                dst.m_components.Add(copy);
                EngineHost.RegisterLive(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_children)
            {
                if (child.m_gameObject.m_destroyed)
                {
                    continue;
                }
                GameObject childCopy = CreateShell(child.m_gameObject, map);
                childCopy.m_transform.m_parent = dt;
                dt.m_children.Add(childCopy.m_transform);
            }
            return dst;
        }

        private static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (s_fields.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsNotSerialized)
                    {
                        list.Add(f);
                    }
                }
            }
            result = list.ToArray();
            s_fields[type] = result;
            return result;
        }

        // A component's own fields: delegates and collections other than arrays and List<T> keep what the
        // new instance's constructor made, as Unity (which serialises neither) does.
        private static void CopyFields(object src, object dst, Dictionary<object, object> map, bool component)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                Type ft = f.FieldType;
                if (component && (typeof(Delegate).IsAssignableFrom(ft) || IsOtherCollection(ft)))
                {
                    continue;
                }
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
            Behaviour sb = src as Behaviour;
            if (sb != null)
            {
                ((Behaviour)dst).m_enabled = sb.m_enabled;
            }
        }

        private static bool IsOtherCollection(Type t)
        {
            if (t.IsArray || t == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t))
            {
                return false;
            }
            return !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null)
            {
                return null;
            }
            Object uo = v as Object;
            if ((object)uo != null)
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate)
            {
                return v;
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // A [Serializable] class of the game or a stand-in is copied deeply, as Unity serialises it.
            if (IsOwnSerializable(t))
            {
                object done;
                if (map.TryGetValue(v, out done))
                {
                    return done;
                }
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = copy;
                CopyFields(v, copy, map, false);
                return copy;
            }
            return v;
        }

        private static bool IsOwnSerializable(Type t)
        {
            string ns = t.Namespace ?? "";
            return t.IsDefined(typeof(SerializableAttribute), false) && !ns.StartsWith("System") && !ns.StartsWith("Microsoft");
        }
    }
}
