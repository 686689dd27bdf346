// Stand-in for Unity's physics, kept plain: every collider is a sphere at its object's position,
// a non-kinematic Rigidbody moves by its velocity under gravity, overlaps that begin or end send
// the trigger and collision messages, and nothing bounces. Own code, written from the callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;
        public CollisionDetectionMode collisionDetectionMode;

        /// <summary>A force applied over one fixed step.</summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * (Engine.FrameTime / mass); }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform;
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            s_Contacts.Clear();
        }

        static List<Collider> ActiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.s_Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is Collider col && col.enabled) list.Add(col);
            }
            return list;
        }

        /// <summary>Moves the bodies in sub-steps short enough that a fast one does not pass a collider unseen.</summary>
        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            float fastest = 0f;
            foreach (GameObject go in Engine.s_Objects)
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || rb.isKinematic) continue;
                bodies.Add(rb);
                fastest = Math.Max(fastest, rb.velocity.magnitude);
            }
            int steps = Mathf.Clamp(Mathf.CeilToInt(fastest * dt / 0.1f), 1, 20);
            float h = dt / steps;
            for (int i = 0; i < steps; i++)
            {
                foreach (Rigidbody rb in bodies)
                {
                    if (!rb || rb.isKinematic) continue;
                    if (rb.useGravity) rb.velocity = rb.velocity + gravity * h;
                    rb.transform.position = rb.transform.position + rb.velocity * h;
                    float w = rb.angularVelocity.magnitude;
                    if (w > 0f) rb.transform.rotation = Quaternion.AngleAxis(w * h * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
                }
                DetectContacts();
            }
        }

        static Vector3 VelocityOf(Rigidbody rb) { return rb == null || rb.isKinematic ? Vector3.zero : rb.velocity; }

        static void DetectContacts()
        {
            List<Collider> cols = ActiveColliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ReferenceEquals(ra, rb)) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.WorldRadius + b.WorldRadius) continue;
                    now.Add((a, b));
                    if (!s_Contacts.Contains((a, b)) && !s_Contacts.Contains((b, a)))
                    {
                        s_Contacts.Add((a, b));
                        if (a.isTrigger || b.isTrigger)
                        {
                            Send(a, "OnTriggerEnter", b);
                            Send(b, "OnTriggerEnter", a);
                        }
                        else
                        {
                            Send(a, "OnCollisionEnter", MakeCollision(a, b));
                            Send(b, "OnCollisionEnter", MakeCollision(b, a));
                        }
                    }
                }
            foreach ((Collider, Collider) pair in new List<(Collider, Collider)>(s_Contacts))
            {
                if (now.Contains(pair)) continue;
                s_Contacts.Remove(pair);
                Collider a = pair.Item1, b = pair.Item2;
                // Only pairs with a trigger get an exit message. A solid contact that ends sends
                // no OnCollisionExit here, though Unity sends one.
                if (a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && (a.isTrigger || b.isTrigger))
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            }
        }

        static Collision MakeCollision(Collider self, Collider other)
        {
            Vector3 toOther = (other.transform.position - self.transform.position).normalized;
            return new Collision
            {
                gameObject = other.gameObject,
                transform = other.transform,
                collider = other,
                rigidbody = other.attachedRigidbody,
                relativeVelocity = VelocityOf(other.attachedRigidbody) - VelocityOf(self.attachedRigidbody),
                contacts = new[] { new ContactPoint { point = self.transform.position + toOther * self.WorldRadius } }
            };
        }

        static void Send(Collider receiver, string message, object arg)
        {
            if (!receiver || !receiver.gameObject.activeInHierarchy) return;
            foreach (Component c in receiver.gameObject.m_Components.ToArray())
                if (c is MonoBehaviour mb) Engine.SendMessage(mb, message, arg);
        }

        /// <summary>The nearest collider the ray meets, leaving out layer 2 "Ignore Raycast".</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in ActiveColliders())
            {
                if (c.gameObject.layer == 2) continue;
                Vector3 oc = ray.origin - c.transform.position;
                float r = c.WorldRadius;
                float b = Vector3.Dot(oc, ray.direction);
                float disc = b * b - (Vector3.Dot(oc, oc) - r * r);
                if (disc < 0f) continue;
                float t = -b - (float)Math.Sqrt(disc);
                // When the origin is inside the sphere, this takes the far crossing, so the ray
                // still hits that collider. Unity does not detect colliders that contain the ray's
                // origin.
                if (t < 0f) t = -b + (float)Math.Sqrt(disc);
                if (t < 0f || t >= best) continue;
                best = t;
                Rigidbody rb = c.attachedRigidbody;
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c, transform = rb != null ? rb.transform : c.transform };
            }
            return best < float.MaxValue;
        }
    }
}
