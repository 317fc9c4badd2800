// Plain stand-in for Unity's physics: axis-aligned boxes, simple rigid bodies, contacts, triggers and queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        // the box, relative to the transform and scaled by it
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // world box; a rotated box gives the box around it
        public Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 h = Vector3.Scale(transform.lossyScale, size) / 2f;
                Vector3 extents = Abs(r * new Vector3(h.x, 0, 0)) + Abs(r * new Vector3(0, h.y, 0)) + Abs(r * new Vector3(0, 0, h.z));
                return new Bounds(transform.TransformPoint(center), 2f * extents);
            }
        }

        internal bool Live { get { return enabled && !destroyed && !gameObject.asset && gameObject.activeInHierarchy; } }

        // the Rigidbody on this object or its nearest ancestor
        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                    if (t.rigidbody != null)
                        return t.rigidbody;
                return null;
            }
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        /// <summary>
        /// This value is only stored: Step never turns a body by it, while Unity's rigidbodies
        /// rotate under their angular velocity.
        /// </summary>
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public void Sleep() { velocity = Vector3.zero; }
    }

    public class Collision
    {
        internal Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            // A collision carries a single contact at the middle of the overlap box, where Unity
            // reports the actual contact points.
            contacts = new[] { new ContactPoint { point = point } };
        }

        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        const float FixedStep = 0.02f, ContactTolerance = 0.01f;
        const int DefaultRaycastLayers = ~(1 << 2); // all but Unity's "Ignore Raycast" layer

        // every collider attached to an object, in creation order
        internal static readonly List<Collider> all = new List<Collider>();
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();
        static float pending;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, DefaultRaycastLayers);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        // a box that contains the ray's origin is not hit
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
                if (Enter(c.bounds, ray.origin, ray.direction, out float distance, out Vector3 normal) && distance <= maxDistance)
                    hits.Add(new RaycastHit { point = ray.origin + distance * ray.direction, normal = normal, collider = c, distance = distance });
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return Colliders(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                // Tests the sphere against the axis-aligned world box, so a rotated collider can
                // match here where Unity, which tests the actual shape, would not.
                return Vector3.Distance(Vector3.Min(Vector3.Max(position, b.min), b.max), position) <= radius;
            }).ToArray();
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (ignore)
            {
                ignored.Add((collider1, collider2));
                ignored.Add((collider2, collider1));
            }
            else
            {
                ignored.Remove((collider1, collider2));
                ignored.Remove((collider2, collider1));
            }
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
            inside.Clear();
            pending = 0f;
        }

        // the fixed steps due after a frame of dt seconds (scaled): FixedUpdate on all, then one physics step
        internal static void Simulate(float dt)
        {
            float frameDelta = Time.deltaTime;
            Time.deltaTime = FixedStep;
            // Runs as many steps as the frame needs, with no cap like Unity's maximum allowed
            // timestep, so one long frame means many FixedUpdate calls.
            for (pending += dt; pending >= FixedStep; pending -= FixedStep)
            {
                Host.Send("FixedUpdate");
                Step();
            }
            Time.deltaTime = frameDelta;
        }

        static void Step()
        {
            // Every layer collides with every other here, since Unity's layer collision matrix is
            // not applied.
            List<Collider> colliders = Colliders(-1);
            Rigidbody[] bodies = colliders.Select(c => c.body).ToArray();
            foreach (Rigidbody rb in colliders.Select(c => c.body).Where(b => b != null && b.gameObject.activeInHierarchy).Distinct().ToArray())
            {
                if (rb.isKinematic)
                    continue;
                if (rb.useGravity)
                    rb.velocity += new Vector3(0f, -9.81f * FixedStep, 0f);
                rb.transform.position += FixedStep * rb.velocity;
                for (int i = 0; i < colliders.Count; i++)
                    if (bodies[i] == rb && !colliders[i].isTrigger)
                        foreach (Collider other in colliders)
                            if (!other.isTrigger && !other.transform.IsChildOf(rb.transform) && !ignored.Contains((colliders[i], other)))
                                PushOut(rb, colliders[i].bounds, other.bounds);
            }

            var nowTouching = new HashSet<(Collider, Collider)>();
            var nowInside = new HashSet<(Collider, Collider)>();
            Bounds[] boxes = colliders.Select(c => c.bounds).ToArray();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra == rb || ignored.Contains((a, b)))
                        continue;
                    Vector3 depth = Depth(boxes[i], boxes[j]);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (depth.x < 0 || depth.y < 0 || depth.z < 0)
                            continue;
                        string message = inside.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        nowInside.Add((a, b));
                        Tell(a, ra, message, b);
                        Tell(b, rb, message, a);
                    }
                    else if (depth.x >= -ContactTolerance && depth.y >= -ContactTolerance && depth.z >= -ContactTolerance
                        && (ra != null && !ra.isKinematic || rb != null && !rb.isKinematic))
                    {
                        // Only OnCollisionEnter is ever sent. Unity also sends OnCollisionStay
                        // while a pair touches and OnCollisionExit when it parts, and this stub
                        // sends neither.
                        nowTouching.Add((a, b));
                        if (touching.Contains((a, b)))
                            continue;
                        Vector3 point = (Vector3.Max(boxes[i].min, boxes[j].min) + Vector3.Min(boxes[i].max, boxes[j].max)) / 2f;
                        Tell(a, ra, "OnCollisionEnter", new Collision(rb != null ? rb.gameObject : b.gameObject, point));
                        Tell(b, rb, "OnCollisionEnter", new Collision(ra != null ? ra.gameObject : a.gameObject, point));
                    }
                }
            // a pair whose collider vanished is dropped without a message
            foreach ((Collider a, Collider b) in inside)
                if (!nowInside.Contains((a, b)) && a.Live && b.Live)
                {
                    Tell(a, a.body, "OnTriggerExit", b);
                    Tell(b, b.body, "OnTriggerExit", a);
                }
            touching = nowTouching;
            inside = nowInside;
        }

        // moves the body out of the other box along the axis of least penetration; stops its velocity into that face
        static void PushOut(Rigidbody rb, Bounds own, Bounds other)
        {
            Vector3 d = Depth(own, other);
            if (d.x <= 0 || d.y <= 0 || d.z <= 0)
                return;
            Vector3 push = d.x < d.y && d.x < d.z ? new Vector3(own.center.x < other.center.x ? -d.x : d.x, 0, 0)
                : d.y <= d.z ? new Vector3(0, own.center.y < other.center.y ? -d.y : d.y, 0)
                : new Vector3(0, 0, own.center.z < other.center.z ? -d.z : d.z);
            rb.transform.position += push;
            Vector3 n = push.normalized;
            float into = Vector3.Dot(rb.velocity, n);
            if (into < 0)
                rb.velocity -= into * n;
            // a body that falls under the engine's gravity and rests on something slows down by friction
            if (rb.useGravity && n.y > 0)
                rb.velocity = new Vector3(0.9f * rb.velocity.x, rb.velocity.y, 0.9f * rb.velocity.z);
        }

        // overlap of two boxes on each axis (negative: the gap between them)
        static Vector3 Depth(Bounds a, Bounds b) { return Vector3.Min(a.max, b.max) - Vector3.Max(a.min, b.min); }

        // messages go to the collider's object, and to its rigidbody's object when that is another one
        static void Tell(Collider c, Rigidbody body, string message, object arg)
        {
            Host.Message(c.gameObject, message, arg);
            if (body != null && body.gameObject != c.gameObject)
                Host.Message(body.gameObject, message, arg);
        }

        static List<Collider> Colliders(int layerMask)
        {
            var found = new List<Collider>(all.Count);
            foreach (Collider c in all)
                if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Live)
                    found.Add(c);
            return found;
        }

        // slab test: distance to where the ray enters the box, and that face's normal
        static bool Enter(Bounds box, Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] min = { box.min.x, box.min.y, box.min.z }, max = { box.max.x, box.max.y, box.max.z };
            float far = float.PositiveInfinity;
            int axis = -1;
            distance = float.NegativeInfinity;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > distance)
                {
                    distance = Math.Min(t1, t2);
                    axis = i;
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (axis < 0 || distance < 0 || distance > far)
                return false;
            float[] n = new float[3];
            n[axis] = d[axis] > 0 ? -1 : 1;
            normal = new Vector3(n[0], n[1], n[2]);
            return true;
        }
    }
}
