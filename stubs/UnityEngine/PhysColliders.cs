// Stand-in for Unity's UnityEngine colliders and CharacterController (engine is not available here): oriented boxes in world space.
using System;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        bool on = true;
        internal Vector3 center;
        public bool enabled { get => on; set => on = value; }
        public bool isTrigger { get; set; }
        internal virtual Vector3 LocalHalf => new Vector3(0.5f, 0.5f, 0.5f);
        internal bool Live => this && on && go != null && go.activeInHierarchy;

        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb) return rb; }
                return null;
            }
        }

        // World box: centre, unit axes and half extents along them.
        internal void Box(out Vector3 c, out Vector3[] ax, out Vector3 h)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale, lh = LocalHalf;
            c = t.WorldPoint(center);
            Quaternion r = t.rotation;
            ax = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
            h = new Vector3(Math.Abs(lh.x * s.x), Math.Abs(lh.y * s.y), Math.Abs(lh.z * s.z));
        }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Box(out Vector3 c, out Vector3[] ax, out Vector3 h);
            Vector3 e = new Vector3(0, 0, 0);
            for (int i = 0; i < 3; i++)
            {
                Vector3 a = ax[i] * Get(h, i);
                e += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
            }
            min = c - e; max = c + e;
        }

        internal static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // Ray against the box; a ray starting inside does not hit it.
        internal bool Ray(Vector3 o, Vector3 d, out float dist, out Vector3 normal)
        {
            Box(out Vector3 c, out Vector3[] ax, out Vector3 h);
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            dist = 0; normal = Vector3.zero;
            Vector3 rel = o - c;
            for (int i = 0; i < 3; i++)
            {
                float p = Vector3.Dot(rel, ax[i]), v = Vector3.Dot(d, ax[i]), e = Get(h, i);
                if (Math.Abs(v) < 1e-9f) { if (p < -e || p > e) return false; continue; }
                float t1 = (-e - p) / v, t2 = (e - p) / v;
                Vector3 n = ax[i] * (v > 0 ? -1f : 1f);
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; normal = n; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0) return false;
            dist = tmin;
            return true;
        }

        internal float DistanceTo(Vector3 p)
        {
            Box(out Vector3 c, out Vector3[] ax, out Vector3 h);
            float sq = 0;
            for (int i = 0; i < 3; i++)
            {
                float d = Math.Abs(Vector3.Dot(p - c, ax[i])) - Get(h, i);
                if (d > 0) sq += d * d;
            }
            return (float)Math.Sqrt(sq);
        }

        internal static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax) =>
            amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;

        // Fraction of the move d at which box [min,max] first touches box [a,b]; above 1 when it does not.
        internal static float Sweep(Vector3 min, Vector3 max, Vector3 d, Vector3 a, Vector3 b)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float v = Get(d, i);
                if (Math.Abs(v) < 1e-9f) { if (Get(max, i) <= Get(a, i) || Get(min, i) >= Get(b, i)) return 2f; continue; }
                float t1 = (Get(a, i) - Get(max, i)) / v, t2 = (Get(b, i) - Get(min, i)) / v;
                if (t1 > t2) (t1, t2) = (t2, t1);
                enter = Math.Max(enter, t1); exit = Math.Min(exit, t2);
            }
            return enter > exit || enter > 1f || exit < 0f ? 2f : Math.Max(0f, enter);
        }

        /// <summary>
        /// Tests the world-axis-aligned bounds of the two oriented boxes, so rotated colliders
        /// overlap here where Unity's exact shape test would find a gap.
        /// </summary>
        internal bool Overlaps(Collider o)
        {
            Bounds(out Vector3 a, out Vector3 b);
            o.Bounds(out Vector3 c, out Vector3 d);
            return Overlap(a, b, c, d);
        }

        internal bool Under(Transform root)
        {
            for (Transform t = transform; t != null; t = t.parent) if (t == root) return true;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        internal Vector3 size = Vector3.one;
        internal override Vector3 LocalHalf => size * 0.5f;
    }

    /// <summary>
    /// Collides as the box around the capsule, so its rounded ends act like square corners, unlike
    /// in Unity.
    /// </summary>
    public class CapsuleCollider : Collider
    {
        internal float radius = 0.5f;
        internal int direction = 1;
        public float height { get; set; } = 2f;
        internal override Vector3 LocalHalf => Capsule(radius, height, direction);
        internal static Vector3 Capsule(float r, float h, int dir)
        {
            float a = Math.Max(r, h * 0.5f);
            return new Vector3(dir == 0 ? a : r, dir == 1 ? a : r, dir == 2 ? a : r);
        }
    }

    public class CharacterController : Collider
    {
        internal float radius = 0.5f, height = 2f, stepOffset = 0.3f;
        internal bool isGrounded;
        internal Vector3 velocity;
        internal CollisionFlags collisionFlags;
        internal override Vector3 LocalHalf => CapsuleCollider.Capsule(radius, height, 1);

        public CollisionFlags Move(Vector3 motion)
        {
            if (!Live) return CollisionFlags.None;
            Transform t = transform;
            Vector3 start = t.position;
            Bounds(out Vector3 min, out Vector3 max);
            var flags = CollisionFlags.None;
            var others = Physics.Live(-1);
            others.RemoveAll(o => o.isTrigger || o.Under(t));
            Vector3 side = new Vector3(motion.x, 0, motion.z);
            float f = 1f;
            foreach (var o in others)
            {
                o.Bounds(out Vector3 a, out Vector3 b);
                if (b.y > min.y + stepOffset && !Overlap(min, max, a, b)) f = Math.Min(f, Sweep(min, max, side, a, b));
            }
            // Side motion stops where it first touches an obstacle rather than sliding along it as
            // Unity's controller does. There is no slopeLimit or skinWidth here.
            if (f < 1f) { flags |= CollisionFlags.Sides; side *= Math.Max(0f, f - 1e-3f); }
            min += side; max += side;
            float dy = motion.y, lo = min.y + dy, hi = max.y + dy;
            foreach (var o in others)
            {
                o.Bounds(out Vector3 a, out Vector3 b);
                if (!(min.x < b.x && a.x < max.x && min.z < b.z && a.z < max.z)) continue;
                if (dy <= 0 && b.y <= min.y + stepOffset && b.y >= lo - 1e-3f) { lo = Math.Max(lo, b.y); flags |= CollisionFlags.Below; }
                else if (dy > 0 && a.y >= max.y - 1e-3f && a.y < hi) { hi = a.y; flags |= CollisionFlags.Above; }
            }
            if ((flags & CollisionFlags.Below) != 0) dy = lo - min.y;
            else if ((flags & CollisionFlags.Above) != 0) dy = hi - max.y;
            t.position = start + side + new Vector3(0, dy, 0);
            collisionFlags = flags;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            float dt = Time.deltaTime;
            velocity = dt > 0 ? (t.position - start) / dt : Vector3.zero;
            return flags;
        }
    }

    public class Collision
    {
        internal Collider other;
        public Rigidbody rigidbody => other.Body;
        public Transform transform { get { var rb = rigidbody; return rb ? rb.transform : other.transform; } }
    }

    public struct RaycastHit
    {
        internal Collider collider;
        public float distance { get; set; }
        public Vector3 normal { get; set; }
        public Vector3 point { get; set; }
        public Transform transform { get { if (collider == null) return null; var rb = collider.Body; return rb ? rb.transform : collider.transform; } }
    }
}
