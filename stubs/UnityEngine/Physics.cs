// Stands in for Unity's 3D physics, plainly: Box colliders as world-space boxes, Rigidbody keeping what is
// set, overlap messages each frame, Physics.Raycast/RaycastAll.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get { return m_gameObject.GetComponentInParent<Rigidbody>(); }
        }

        // World axis-aligned box around the shape.
        public virtual Bounds bounds
        {
            // A zero-size box at the object's position in this stub, while Unity gives bounds that
            // enclose the collider's actual shape.
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = t.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            Bounds b = new Bounds();
            b.SetMinMax(min, max);
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get { return BoxBounds(transform, center, size); }
        }
    }

    // Keeps what the code sets; the stand-in applies no forces or gravity.
    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; private set; }

        // The other side's Rigidbody object when it has one, else its collider's object, as in Unity.
        public GameObject gameObject
        {
            get
            {
                Rigidbody body = collider.attachedRigidbody;
                return body != null ? body.gameObject : collider.gameObject;
            }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = EngineHost.CastRay(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return EngineHost.CastRay(ray.origin, ray.direction, maxDistance, layerMask).ToArray();
        }
    }

    public static partial class EngineHost
    {
        internal static readonly HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        private static List<Collider> ActiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in s_colliders)
            {
                if (!c.m_destroyed && c.enabled && c.m_gameObject.activeInHierarchy)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        private static bool Overlap(Bounds ba, Bounds bb)
        {
            // Compares world axis-aligned boxes, so a rotated box collides across its whole
            // enclosing box, unlike Unity, which tests the real shapes; boxes that only touch at a
            // face count as overlapping.
            return ba.min.x <= bb.max.x && bb.min.x <= ba.max.x && ba.min.y <= bb.max.y && bb.min.y <= ba.max.y
                && ba.min.z <= bb.max.z && bb.min.z <= ba.max.z;
        }

        // Pairs with a Rigidbody on at least one side, tested each frame; Enter/Stay/Exit messages go to
        // both colliders' objects and to their Rigidbody's object.
        private static void RunPhysics()
        {
            // Overlapping solid colliders are never pushed apart here and keep sending Stay
            // messages for as long as their boxes overlap, whereas Unity's solver separates them.
            List<Collider> all = ActiveColliders();
            Bounds[] bounds = new Bounds[all.Count];
            Rigidbody[] bodies = new Rigidbody[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                bounds[i] = all[i].bounds;
                bodies[i] = all[i].attachedRigidbody;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (bodies[i] == null)
                {
                    continue;
                }
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j || bodies[j] == bodies[i] || (bodies[j] != null && j < i))
                    {
                        continue;
                    }
                    if (Overlap(bounds[i], bounds[j]))
                    {
                        Collider a = all[i];
                        Collider b = all[j];
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                    }
                }
            }
            HashSet<(Collider, Collider)> previous = new HashSet<(Collider, Collider)>(s_contacts);
            HashSet<Collider> active = new HashSet<Collider>(all);
            s_contacts.Clear();
            s_contacts.UnionWith(now);
            foreach ((Collider, Collider) pair in now)
            {
                SendContact(pair.Item1, pair.Item2, previous.Contains(pair) ? "Stay" : "Enter");
            }
            foreach ((Collider, Collider) pair in previous)
            {
                // As in Unity, a pair that ends by deactivation or destruction sends no Exit.
                if (!now.Contains(pair) && active.Contains(pair.Item1) && active.Contains(pair.Item2))
                {
                    SendContact(pair.Item1, pair.Item2, "Exit");
                }
            }
        }

        private static void SendContact(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Notify(a, message, trigger ? b : new Collision(b));
            if (a && b)
            {
                Notify(b, message, trigger ? a : new Collision(a));
            }
        }

        private static void Notify(Collider self, string message, object other)
        {
            GameObject go = self.m_gameObject;
            Rigidbody rb = self.attachedRigidbody;
            SendToObject(go, message, other);
            if (rb != null && rb.m_gameObject != go && !rb.m_destroyed)
            {
                SendToObject(rb.m_gameObject, message, other);
            }
        }

        // Hits sorted by distance; a ray starting inside a shape does not hit it.
        internal static List<RaycastHit> CastRay(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Collider c in ActiveColliders())
            {
                if (((1 << c.m_gameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                float dist;
                Vector3 normal;
                if (IntersectRay(c, origin, dir, out dist, out normal) && dist <= maxDistance)
                {
                    RaycastHit hit = new RaycastHit();
                    hit.point = origin + dir * dist;
                    hit.normal = normal;
                    hit.distance = dist;
                    hit.collider = c;
                    hits.Add(hit);
                }
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        /// <summary>
        /// Hits the collider's world axis-aligned box, so the normal always points along a world
        /// axis, unlike Unity, which hits the real shape and gives that surface's normal.
        /// </summary>
        private static bool IntersectRay(Collider c, Vector3 o, Vector3 d, out float dist, out Vector3 normal)
        {
            dist = 0f;
            normal = Vector3.zero;
            Bounds box = c.bounds;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = o[i], di = d[i], lo = box.min[i], hi = box.max[i];
                if (Math.Abs(di) < 1e-8f)
                {
                    if (oi < lo || oi > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - oi) / di;
                float t2 = (hi - oi) / di;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    axis = i;
                }
                tmax = Math.Min(tmax, t2);
            }
            if (axis < 0 || tmin > tmax || tmin < 0f)
            {
                return false;
            }
            dist = tmin;
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            normal = n;
            return true;
        }
    }
}
