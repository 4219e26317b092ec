// Stand-in for Unity's UnityEngine colliders, Rigidbody, CharacterController, RaycastHit and Physics (bounds raycasts, trigger messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public class Collider : Component
    {
        bool on = true;
        public bool isTrigger;

        static Collider()
        {
            Host.OnFixedStep += Physics.Step;
            Host.OnReset += Physics.Clear;
        }

        public bool enabled
        {
            get { return on; }
            set { on = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        internal virtual void Extents(out Vector3 center, out Vector3 half)
        {
            center = new Vector3(0f, 0f, 0f);
            half = new Vector3(0f, 0f, 0f);
        }

        /// <summary>
        /// A collider is approximated by its local box turned into a world-aligned box; raycasts
        /// and trigger overlap use this box, so spheres and capsules act as boxes, unlike Unity's
        /// exact shapes.
        /// </summary>
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c, h;
            Extents(out c, out h);
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                Vector3 p = transform.TransformPoint(c + corner);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 min, max;
                WorldBox(out min, out max);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Vector3 min, max;
            WorldBox(out min, out max);
            return Vector3.Max(min, Vector3.Min(max, position));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override void Extents(out Vector3 c, out Vector3 half)
        {
            c = center;
            half = size * 0.5f;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Extents(out Vector3 c, out Vector3 half)
        {
            c = center;
            half = new Vector3(radius, radius, radius);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override void Extents(out Vector3 c, out Vector3 half)
        {
            c = center;
            half = new Vector3(radius, radius, radius);
            half[direction] = Math.Max(radius, height * 0.5f);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override void Extents(out Vector3 c, out Vector3 half)
        {
            c = center;
            half = new Vector3(radius, Math.Max(radius, height * 0.5f), radius);
        }

        /// <summary>
        /// Move ignores collisions and always returns None, whereas Unity slides along colliders
        /// and reports contacts.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            return CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;

        /// <summary>
        /// Velocity changes immediately here rather than at Unity's next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
                return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        /// <summary>
        /// The position is ignored, so no torque results, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }

        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                return body != null ? body.transform : collider != null ? collider.transform : null;
            }
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>
        /// Hits are tested against each live collider's world-aligned box with a slab test, so
        /// point, normal and distance come from that box, not from the true shape as in Unity.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                Vector3 min, max;
                c.WorldBox(out min, out max);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-8f)
                    {
                        miss = origin[i] < min[i] || origin[i] > max[i];
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                    if (t1 > t2)
                    {
                        float t = t1;
                        t1 = t2;
                        t2 = t;
                    }
                    if (t1 > near)
                    {
                        near = t1;
                        axis = i;
                    }
                    far = Math.Min(far, t2);
                    miss = near > far;
                }
                if (miss || axis < 0 || near < 0f || near > maxDistance || (found && near >= hitInfo.distance))
                    continue;
                Vector3 n = new Vector3(0f, 0f, 0f);
                n[axis] = dir[axis] > 0f ? -1f : 1f;
                hitInfo = new RaycastHit { point = origin + dir * near, normal = n, distance = near, collider = c };
                found = true;
            }
            return found;
        }

        static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.gameObject.activeInHierarchy)
                    list.Add(c);
            return list;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.WorldBox(out amin, out amax);
            b.WorldBox(out bmin, out bmax);
            for (int i = 0; i < 3; i++)
                if (amin[i] > bmax[i] || bmin[i] > amax[i])
                    return false;
            return true;
        }

        static void Send(Collider to, Collider other, string message)
        {
            if (to == null || other == null)
                return;
            to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject)
                body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Trigger messages go to any overlapping pair where one collider is a trigger; Unity also
        /// requires a Rigidbody on one of them.
        /// </summary>
        internal static void Step()
        {
            List<Collider> live = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach ((Collider a, Collider b) in now)
            {
                string message = before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, b, message);
                Send(b, a, message);
            }
            foreach ((Collider a, Collider b) in before)
                if (!now.Contains((a, b)) && a != null && b != null)
                {
                    Send(a, b, "OnTriggerExit");
                    Send(b, a, "OnTriggerExit");
                }
        }

        internal static void Clear()
        {
            touching = new HashSet<(Collider, Collider)>();
        }
    }
}
