// Stand-in for the Unity engine: rigidbodies, colliders and raycasts (no simulation)
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        bool sleeping;
        Vector3 v = new Vector3(0f, 0f, 0f);
        Vector3 av = new Vector3(0f, 0f, 0f);

        public Vector3 velocity { get { return v; } set { v = value; sleeping = false; } }
        public Vector3 angularVelocity { get { return av; } set { av = value; sleeping = false; } }
        bool kinematic;
        // As in Unity, a body made kinematic loses its velocity.
        public bool isKinematic { get { return kinematic; } set { kinematic = value; if (value) { v = new Vector3(0f, 0f, 0f); av = new Vector3(0f, 0f, 0f); } } }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float maxAngularVelocity { get; set; } = 7f;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        /// <summary>
        /// Velocity changes at once here, with Force and Acceleration scaled by
        /// Time.fixedDeltaTime; Unity instead accumulates the force and applies it during the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass <= 0f ? 1f : mass;
            switch (mode)
            {
                case ForceMode.Force: v = v + force * (Time.fixedDeltaTime / m); break;
                case ForceMode.Acceleration: v = v + force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: v = v + force * (1f / m); break;
                case ForceMode.VelocityChange: v = v + force; break;
            }
            sleeping = false;
        }

        public bool IsSleeping()
        {
            // A body counts as asleep as soon as both speeds fall under 0.005, with no delay;
            // Unity decides sleep during simulation from mass-normalised kinetic energy against
            // sleepThreshold.
            return sleeping || (v.magnitude < 0.005f && av.magnitude < 0.005f);
        }

        public void Sleep()
        {
            v = new Vector3(0f, 0f, 0f);
            av = new Vector3(0f, 0f, 0f);
            sleeping = true;
        }
    }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }

        /// <summary>
        /// Colliders without an override, BoxCollider and MeshCollider included, are hit-tested as
        /// a unit cube centred on their local origin; this stub has no box size or centre and
        /// ignores sharedMesh, while Unity tests the configured box or the mesh itself.
        /// </summary>
        internal virtual bool Intersect(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            return Physics.RayBox(o, d, out t, out n);
        }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal override bool Intersect(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            return Physics.RaySphere(o, d, radius, out t, out n);
        }
    }

    public class CapsuleCollider : Collider
    {
        /// <summary>
        /// A capsule is tested as a sphere of radius 0.5 in local space, unlike Unity, which uses
        /// the capsule's own radius, height and direction.
        /// </summary>
        internal override bool Intersect(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            return Physics.RaySphere(o, d, 0.5f, out t, out n);
        }
    }

    public class Collision
    {
        public Collision() { }

        public Collision(GameObject gameObject, Vector3 relativeVelocity, Vector3 impulse)
        {
            this.gameObject = gameObject;
            this.relativeVelocity = relativeVelocity;
            this.impulse = impulse;
        }

        public GameObject gameObject { get; set; }
        public Vector3 impulse { get; set; }
        public Vector3 relativeVelocity { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float len = direction.magnitude;
            if (len < 1e-9f) return false;
            Vector3 dir = direction * (1f / len);
            bool found = false;
            float best = maxDistance;
            foreach (Object o in World.FindActive(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Transform tf = c.transform;
                Vector3 lo = tf.InverseTransformPoint(origin);
                Vector3 ld = tf.InverseTransformPoint(origin + dir) - lo;
                if (!c.Intersect(lo, ld, out float t, out Vector3 ln)) continue;
                if (t < 0f || t > best) continue;
                Vector3 s = tf.lossyScale;
                Vector3 wn = tf.rotation * new Vector3(Div(ln.x, s.x), Div(ln.y, s.y), Div(ln.z, s.z));
                float m = wn.magnitude;
                if (m > 0f) wn = wn * (1f / m);
                best = t;
                found = true;
                hitInfo = new RaycastHit { point = origin + dir * t, normal = wn, distance = t };
            }
            return found;
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        internal static bool RayBox(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axisMin = -1;
            float signMin = 0f;
            float[] os = { o.x, o.y, o.z };
            float[] ds = { d.x, d.y, d.z };
            t = 0f;
            n = new Vector3(0f, 0f, 0f);
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-12f)
                {
                    if (os[i] < -0.5f || os[i] > 0.5f) return false;
                    continue;
                }
                float t1 = (-0.5f - os[i]) / ds[i];
                float t2 = (0.5f - os[i]) / ds[i];
                float sign = -1f;
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; sign = 1f; }
                if (t1 > tmin) { tmin = t1; axisMin = i; signMin = sign; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0f) return false;
            if (tmin < 0f || axisMin < 0) return false;
            t = tmin;
            n = new Vector3(axisMin == 0 ? signMin : 0f, axisMin == 1 ? signMin : 0f, axisMin == 2 ? signMin : 0f);
            return true;
        }

        internal static bool RaySphere(Vector3 o, Vector3 d, float r, out float t, out Vector3 n)
        {
            t = 0f;
            n = new Vector3(0f, 0f, 0f);
            float a = d.x * d.x + d.y * d.y + d.z * d.z;
            float b = 2f * (o.x * d.x + o.y * d.y + o.z * d.z);
            float c = o.x * o.x + o.y * o.y + o.z * o.z - r * r;
            float disc = b * b - 4f * a * c;
            if (a <= 0f || disc < 0f) return false;
            float sq = (float)Math.Sqrt(disc);
            float t1 = (-b - sq) / (2f * a), t2 = (-b + sq) / (2f * a);
            if (t2 < 0f) return false;
            if (t1 < 0f) return false;
            t = t1;
            n = new Vector3(o.x + d.x * t, o.y + d.y * t, o.z + d.z * t);
            return true;
        }
    }
}
