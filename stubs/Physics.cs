// Stand-in for Unity's physics, kept plain: every collider is an axis-aligned box around its object; bodies
// fall under gravity and rest on solid colliders; trigger and collision messages; Physics.Raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal virtual Vector3 Size
        {
            get { return size; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        /// <summary>
        /// Bounds ignore the object's rotation and scale and have no centre offset, unlike Unity,
        /// where a collider's shape turns and scales with its transform.
        /// </summary>
        internal Vector3 Min
        {
            get { return transform.position - Size / 2f; }
        }

        internal Vector3 Max
        {
            get { return transform.position + Size / 2f; }
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        /// <summary>
        /// A capsule is treated as an upright box 2×radius wide and deep and height tall, unlike
        /// Unity's rounded capsule with a choosable axis.
        /// </summary>
        internal override Vector3 Size
        {
            get { return new Vector3(2f * radius, height, 2f * radius); }
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        internal static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        static List<Collider> Colliders()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// The nearest box that the ray meets within the distance; boxes that hold the origin are skipped.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.Min, max = c.Max;
                float near = 0f, far = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Get(origin, axis), v = Get(d, axis), lo = Get(min, axis), hi = Get(max, axis);
                    inside &= o >= lo && o <= hi;
                    if (Math.Abs(v) < 1e-7f)
                    {
                        if (o < lo || o > hi) far = -1f;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hitInfo.collider != null;
        }

        static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        static bool Moving(Rigidbody rb)
        {
            return rb != null && !rb.isKinematic;
        }

        /// <summary>
        /// Moves the bodies, rests them on solid colliders, then sends the messages of the pairs that
        /// start, go on or stop overlapping.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Collider> all = Colliders();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>().Where(Moving))
            {
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.transform.position += rb.velocity * dt;
                foreach (Collider own in rb.gameObject.GetComponents<Collider>().Where(c => c.enabled && !c.isTrigger))
                    foreach (Collider other in all.Where(c => !c.isTrigger && c.attachedRigidbody != rb))
                        if (Overlap(own, other)) Rest(rb, own, other);
            }
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null)) now[(a, b)] = true;
                    else if (!a.isTrigger && !b.isTrigger && (Moving(ra) || Moving(rb))) now[(a, b)] = false;
                }
            foreach (KeyValuePair<(Collider, Collider), bool> pair in now)
            {
                (Collider a, Collider b) = pair.Key;
                if (!a || !b) continue;
                bool known = touching.ContainsKey(pair.Key);
                if (pair.Value)
                {
                    Send(a, known ? "OnTriggerStay" : "OnTriggerEnter", b);
                    Send(b, known ? "OnTriggerStay" : "OnTriggerEnter", a);
                }
                else if (!known)
                {
                    // Only OnCollisionEnter is sent here; OnCollisionStay and OnCollisionExit
                    // never come, unlike Unity, which sends both.
                    Send(a, "OnCollisionEnter", new Collision { collider = b });
                    Send(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            foreach (KeyValuePair<(Collider, Collider), bool> pair in touching)
            {
                (Collider a, Collider b) = pair.Key;
                if (pair.Value && !now.ContainsKey(pair.Key) && a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            }
            touching.Clear();
            foreach (KeyValuePair<(Collider, Collider), bool> pair in now) touching[pair.Key] = pair.Value;
        }

        /// <summary>
        /// Pushes the body out of the other box along the shallowest axis and stops it (no bounce).
        /// </summary>
        static void Rest(Rigidbody rb, Collider own, Collider other)
        {
            float best = float.MaxValue;
            Vector3 push = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                float up = Get(other.Max, axis) - Get(own.Min, axis);
                float down = Get(own.Max, axis) - Get(other.Min, axis);
                float depth = Math.Min(up, down);
                if (depth < best)
                {
                    best = depth;
                    push = Vector3.zero;
                    float shift = up < down ? up : -down;
                    if (axis == 0) push.x = shift;
                    else if (axis == 1) push.y = shift;
                    else push.z = shift;
                }
            }
            if (best <= 0f) return;
            rb.transform.position += push;
            // All of the velocity is cleared, sideways too, unlike Unity, which keeps motion along
            // the contact surface.
            rb.velocity = Vector3.zero;
        }

        static void Send(Collider target, string message, object other)
        {
            foreach (MonoBehaviour mb in target.gameObject.GetComponents<MonoBehaviour>())
                Engine.Call(mb, message, other);
        }
    }
}
