// Not a Unity type: the engine stand-in's control surface for the host and tests (settings, frames,
// input, scenes), and the object registry and lifecycle calls behind the Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string ServerRoot = DefaultServerRoot();
        public static string PersistentDataPath = Environment.GetEnvironmentVariable("GAME_PREFS_DIR") ?? "prefs";
        public static SystemLanguage SystemLanguage = SystemLanguage.English;
        public static bool QuitRequested;
        // Exceptions thrown by game code called from the engine (logged, then the frame goes on).
        public static int ExceptionCount;

        internal static bool s_buildingTemplate;
        internal static bool s_deferActivation;
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> s_colliders = new List<Collider>();
        internal static readonly List<Camera> s_cameras = new List<Camera>();
        private static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> s_delayedDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<int, Action> s_scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        internal static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();

        private static string DefaultServerRoot()
        {
            string env = Environment.GetEnvironmentVariable("GAME_SERVER_DIR");
            if (env != null)
            {
                return env;
            }
            for (string dir = Directory.GetCurrentDirectory(); dir != null; dir = Path.GetDirectoryName(dir))
            {
                string candidate = Path.Combine(dir, "stubs", "server");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            return Path.Combine("stubs", "server");
        }

        public static void RegisterScene(int index, Action build)
        {
            s_scenes[index] = build;
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_objects)
            {
                if (!go.m_destroyed)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        public static void Touch(Vector2 screenPos)
        {
            Input.QueueTouch(screenPos);
        }

        public static void PressKey(KeyCode key)
        {
            Input.QueueKey(key);
        }

        public static void Run(float seconds)
        {
            // Unlike Unity's varying frame time, Run advances whole frames at a fixed 60 per
            // second. For example, Run(0.5) gives ceil(30 - 1e-6) = 30 Steps, and Run(0.01) gives
            // 1. The small subtraction stops a product that rounds just above a whole number from
            // adding an extra frame.
            int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-6);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // One frame: Start, physics, Update, Invoke/coroutines, LateUpdate, end of frame, destroys.
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            CompleteAsyncOperations();
            RunStarts();
            RunPhysics();
            RunUpdates("Update");
            RunInvokes();
            RunCoroutines(false);
            RunUpdates("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
        }

        // Sends OnApplicationPause(bool)/OnApplicationQuit to every live MonoBehaviour.
        public static void Broadcast(string message, object arg = null)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (!b.m_destroyed)
                {
                    CallMethod(b, message, arg, arg != null, false);
                }
            }
        }

        internal static void RegisterLive(Component c)
        {
            if (c is MonoBehaviour)
            {
                s_behaviours.Add((MonoBehaviour)c);
            }
            else if (c is Collider)
            {
                s_colliders.Add((Collider)c);
            }
            else if (c is Camera)
            {
                s_cameras.Add((Camera)c);
            }
        }

        // Brings the components of go's subtree in line with their active state (Awake/OnEnable/OnDisable).
        internal static void Refresh(GameObject go)
        {
            if (!go.m_live || go.m_destroyed || s_deferActivation)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.m_components.ToArray())
            {
                c.Reconcile(active);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                Refresh(child.m_gameObject);
            }
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.m_destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        // Scene load: everything not DontDestroyOnLoad goes, then the registered builder runs; the objects
        // it makes get Awake/OnEnable after it returns, as a loaded scene's objects do.
        internal static void LoadSceneNow(int index)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_dontDestroy)
                {
                    DestroyNow(go);
                }
            }
            Action build;
            if (!s_scenes.TryGetValue(index, out build))
            {
                Debug.LogError("LoadScene: no scene registered for index " + index);
                return;
            }
            int first = s_objects.Count;
            s_deferActivation = true;
            try
            {
                build();
            }
            finally
            {
                s_deferActivation = false;
            }
            HashSet<GameObject> roots = new HashSet<GameObject>();
            foreach (GameObject go in s_objects.GetRange(first, s_objects.Count - first))
            {
                GameObject root = go.m_transform.root.m_gameObject;
                if (!go.m_destroyed && roots.Add(root))
                {
                    Refresh(root);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if ((object)obj == null)
            {
                return;
            }
            if (t > 0f)
            {
                s_delayedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + t));
            }
            else
            {
                s_destroyQueue.Add(obj);
            }
        }

        private static void RunDestroys()
        {
            for (int i = 0; i < s_delayedDestroys.Count; i++)
            {
                if (Time.s_time + 1e-5 >= s_delayedDestroys[i].Value)
                {
                    s_destroyQueue.Add(s_delayedDestroys[i].Key);
                    s_delayedDestroys.RemoveAt(i);
                    i--;
                }
            }
            while (s_destroyQueue.Count > 0)
            {
                Object[] batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            s_objects.RemoveAll(go => go.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_colliders.RemoveAll(c => c.m_destroyed);
            s_cameras.RemoveAll(c => c.m_destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.m_destroying)
                {
                    return;
                }
                Transform parent = go.m_transform.m_parent;
                DestroyTree(go);
                if (parent != null)
                {
                    parent.m_children.Remove(go.m_transform);
                }
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroy: a Transform goes only with its GameObject");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_isActiveEnabled)
                {
                    mb.m_isActiveEnabled = false;
                    CallLifecycle(mb, "OnDisable");
                }
                if (mb != null && mb.m_awoken)
                {
                    CallLifecycle(mb, "OnDestroy");
                }
                c.m_destroyed = true;
                c.m_gameObject.m_components.Remove(c);
                return;
            }
            obj.m_destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            go.m_destroying = true;
            if (go.m_live)
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_isActiveEnabled)
                    {
                        mb.m_isActiveEnabled = false;
                        CallLifecycle(mb, "OnDisable");
                    }
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_awoken && !mb.m_destroyed)
                    {
                        CallLifecycle(mb, "OnDestroy");
                    }
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                DestroyTree(child.m_gameObject);
            }
            foreach (Component c in go.m_components)
            {
                c.m_destroyed = true;
            }
            go.m_destroyed = true;
        }

        private static void RunStarts()
        {
            while (s_startQueue.Count > 0)
            {
                MonoBehaviour[] pending = s_startQueue.ToArray();
                s_startQueue.Clear();
                foreach (MonoBehaviour b in pending)
                {
                    if (!b.m_started && b.m_isActiveEnabled && !b.m_destroyed)
                    {
                        b.m_started = true;
                        IEnumerator routine = CallMethod(b, "Start", null, false, false) as IEnumerator;
                        if (routine != null && !b.m_destroyed)
                        {
                            StartCoroutine(b, routine, null);
                        }
                    }
                }
            }
        }

        private static void RunUpdates(string message)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_started && b.m_isActiveEnabled && !b.m_destroyed)
                {
                    CallLifecycle(b, message);
                }
            }
        }

        internal static void CallLifecycle(MonoBehaviour b, string message)
        {
            CallMethod(b, message, null, false, false);
        }

        // Calls a method by name on a component (private and inherited ones too); with an argument the
        // one-parameter overload is preferred. Exceptions are logged as Unity does.
        internal static object CallMethod(Component target, string methodName, object arg, bool hasArg, bool reportMissing = true)
        {
            MethodInfo[] methods = FindMethods(target.GetType(), methodName);
            MethodInfo m = hasArg ? (methods[1] ?? methods[0]) : (methods[0] ?? methods[1]);
            if (m == null)
            {
                if (reportMissing)
                {
                    Debug.LogError("no method " + target.GetType().Name + "." + methodName + " to call");
                }
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static bool HasMethod(Component target, string methodName)
        {
            MethodInfo[] methods = FindMethods(target.GetType(), methodName);
            return methods[0] != null || methods[1] != null;
        }

        // [0] = no parameters, [1] = one parameter; the most derived declaration wins.
        private static MethodInfo[] FindMethods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_methods[type] = byName;
            }
            MethodInfo[] result;
            if (byName.TryGetValue(name, out result))
            {
                return result;
            }
            result = new MethodInfo[2];
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && count < 2 && result[count] == null && !m.IsGenericMethodDefinition)
                    {
                        result[count] = m;
                    }
                }
            }
            byName[name] = result;
            return result;
        }

        // SendMessage to every MonoBehaviour of go (disabled ones too); true if one had the method.
        internal static bool SendToObject(GameObject go, string methodName, object value)
        {
            bool found = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_destroyed && HasMethod(c, methodName))
                {
                    found = true;
                    CallMethod(c, methodName, value, value != null);
                }
            }
            return found;
        }
    }
}
