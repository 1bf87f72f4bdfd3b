// Stands in for UnityEngine.Resources, TextAsset and ResourceRequest: prefab layouts, text files and
// blank art placeholders read from EngineHost.ResourcesRoot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_bytes;

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_bytes); }
        }

        public byte[] bytes
        {
            get { return m_bytes; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;

        internal ResourceRequest()
        {
        }

        public Object asset
        {
            get { return m_asset; }
        }
    }

    public static class Resources
    {
        private static readonly string[] s_textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv" };
        // Art types whose component or asset is a placeholder when no layout file is there.
        private static readonly string[] s_artComponents = { "UIAtlas", "UIFont" };
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // A GameObject (template, not live) from <path>.prefab, a Component T of that template, a
        // TextAsset from a text file, or a blank placeholder of an art type; null where no file is.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            string file = Path.Combine(EngineHost.ResourcesRoot, path);
            bool component = typeof(Component).IsAssignableFrom(type);
            if ((type.IsAssignableFrom(typeof(GameObject)) || component) && File.Exists(file + ".prefab"))
            {
                GameObject template = (GameObject)Cached(path + ".prefab", () => EngineHost.LoadLayout(file + ".prefab"));
                return component ? template.GetComponent(type) : template;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in s_textExtensions)
                {
                    if (File.Exists(file + ext))
                    {
                        Object text = Cached(path + ext, () => new TextAsset(File.ReadAllBytes(file + ext)));
                        text.name = Path.GetFileName(path);
                        return text;
                    }
                }
            }
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || type.IsAbstract)
            {
                return null;
            }
            string name = Path.GetFileName(path);
            if (component)
            {
                if (Array.IndexOf(s_artComponents, type.Name) < 0)
                {
                    return null;
                }
                return Cached(path + "|" + type.FullName, () =>
                {
                    bool building = EngineHost.s_buildingTemplate;
                    EngineHost.s_buildingTemplate = true;
                    try
                    {
                        return new GameObject(name).AddComponent(type);
                    }
                    finally
                    {
                        EngineHost.s_buildingTemplate = building;
                    }
                });
            }
            // Any other concrete type, such as Sprite or Texture2D, gets a blank named placeholder
            // even when no file exists, whereas Unity's Resources.Load returns null for a missing
            // asset.
            return Cached(path + "|" + type.FullName, () =>
            {
                Object placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = name;
                return placeholder;
            });
        }

        private static Object Cached(string key, Func<Object> load)
        {
            Object o;
            if (!s_cache.TryGetValue(key, out o))
            {
                o = load();
                s_cache[key] = o;
            }
            return o;
        }

        // The assets of type T in the folder path (not its subfolders), by file name.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> all = new List<T>();
            string folder = Path.Combine(EngineHost.ResourcesRoot, path);
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    T asset = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(file)), typeof(T)) as T;
                    if (asset != null)
                    {
                        all.Add(asset);
                    }
                }
            }
            return all.ToArray();
        }

        // Loaded at once; the request reports done on the next frame.
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest request = new ResourceRequest();
            request.m_asset = Load(path, typeof(T));
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Frees nothing in this stub: everything in the cache stays loaded, while Unity
            // unloads assets that nothing references.
            return new AsyncOperation();
        }
    }
}
