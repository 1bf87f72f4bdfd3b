// Stands in for Unity's rendering types: Camera (with the screen/world/viewport conversions for a fixed
// 720x1280 screen), renderers, MeshFilter, Material, textures, Sprite, Mesh. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// Fixed at 60 degrees in this stub, which is also Unity's default, but Unity lets the
        /// field of view be set.
        /// </summary>
        public float fieldOfView { get; } = 60f;
        /// <summary>
        /// The value is ignored in this stub; Unity stores it and uses it to order camera
        /// rendering.
        /// </summary>
        public float depth { set { } }
        public RenderTexture targetTexture { get; set; }

        // The enabled camera tagged MainCamera, else the first enabled one.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in EngineHost.s_cameras)
                {
                    if (c.m_destroyed || !c.enabled || !c.m_gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (first == null)
                    {
                        first = c;
                    }
                }
                // This fallback is the stub's own; Unity gives null when no enabled camera is
                // tagged MainCamera.
                return first;
            }
        }

        public int pixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        public int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        // Half the view's height at distance z in front of the camera.
        private float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float h = HalfHeight(position.z);
            return t.position + t.forward * position.z + t.right * ((position.x - 0.5f) * 2f * h * aspect) + t.up * ((position.y - 0.5f) * 2f * h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float z = Vector3.Dot(d, t.forward);
            float h = HalfHeight(z);
            if (h == 0f)
            {
                return new Vector3(0.5f, 0.5f, z);
            }
            return new Vector3(Vector3.Dot(d, t.right) / (2f * h * aspect) + 0.5f, Vector3.Dot(d, t.up) / (2f * h) + 0.5f, z);
        }

        private Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        private Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }
    }

    public class Renderer : Component
    {
        private Material[] m_materials = new Material[0];
        private bool m_instanced;

        /// <summary>
        /// The value is ignored and cannot be read back in this stub, whereas Unity turns drawing
        /// of the renderer on or off.
        /// </summary>
        public bool enabled { set { } }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_materials.Clone(); }
            set { m_materials = (Material[])value.Clone(); }
        }

        // The renderer's own copies, made on first use, as in Unity.
        public Material material
        {
            get
            {
                if (m_materials.Length == 0)
                {
                    m_materials = new Material[] { new Material() };
                }
                return materials[0];
            }
            set
            {
                m_materials = new Material[] { value };
                m_instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                if (!m_instanced)
                {
                    for (int i = 0; i < m_materials.Length; i++)
                    {
                        m_materials[i] = m_materials[i] != null ? new Material(m_materials[i]) : null;
                    }
                    m_instanced = true;
                }
                return (Material[])m_materials.Clone();
            }
            set
            {
                m_materials = (Material[])value.Clone();
                m_instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

    }

    public class Mesh : Object
    {
    }

    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        internal Material()
        {
            name = "Default-Material";
        }

        public Material(Material source)
        {
            name = source.name;
            m_properties = new Dictionary<string, object>(source.m_properties);
        }

        public Color color
        {
            get
            {
                object v;
                return m_properties.TryGetValue("_Color", out v) ? (Color)v : Color.white;
            }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string name, Color value)
        {
            m_properties[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            m_properties[name] = value;
        }
    }

    public class Texture : Object
    {
        internal int m_width = 64;
        internal int m_height = 64;

        internal Texture()
        {
        }

        public virtual int width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public virtual int height
        {
            get { return m_height; }
            set { m_height = value; }
        }
    }

    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        public bool LoadImage(byte[] data)
        {
            // Accepts any non-empty bytes without decoding them and leaves width and height
            // unchanged, unlike Unity, which decodes PNG or JPG data, resizes the texture and
            // returns false for invalid data.
            return data != null && data.Length > 0;
        }

        /// <summary>
        /// Does nothing in this stub, while Unity compresses the texture in place.
        /// </summary>
        public void Compress(bool highQuality)
        {
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_width = width;
            m_height = height;
        }
    }
}
