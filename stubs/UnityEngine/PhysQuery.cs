// Stand-in for Unity's UnityEngine.Physics (engine is not available here): ray and sphere queries over collider boxes, trigger messages by overlap.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairEq());

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Cast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Cast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(origin, direction, out hitInfo, maxDistance, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Live(layerMask).FindAll(c => c.DistanceTo(position) <= radius).ToArray();

        internal static List<Collider> Live(int layerMask)
        {
            var list = new List<Collider>();
            foreach (GameObject g in Engine.AllObjects)
                if (g && (layerMask & (1 << g.layer)) != 0 && g.activeInHierarchy)
                    foreach (var c in g.GetComponents<Collider>()) if (c.Live) list.Add(c);
            return list;
        }

        static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Live(layerMask))
            {
                if (c.Ray(origin, d, out float t, out Vector3 n) && t <= best)
                {
                    best = t; found = true;
                    hit = new RaycastHit { collider = c, distance = t, normal = n, point = origin + d * t };
                }
            }
            return found;
        }

        internal static bool Moves(Collider c, bool agents = false)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() || t.GetComponent<CharacterController>() || agents && t.GetComponent<NavMeshAgent>()) return true;
            return false;
        }

        // Sends to the collider's object and to the object of the body it belongs to.
        internal static void Message(Collider self, string method, object arg)
        {
            if (!self.Live) return;
            GameObject g = self.gameObject;
            Engine.Send(g, method, arg);
            var rb = self.Body;
            if (rb && rb.gameObject != g && rb.gameObject.activeInHierarchy) Engine.Send(rb.gameObject, method, arg);
        }

        // A trigger pair needs a Rigidbody or CharacterController on one side; colliders of one object or one body never pair.
        internal static void Step()
        {
            var all = Live(-1);
            var now = new HashSet<(Collider, Collider)>(new PairEq());
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Pairs of two solid colliders are skipped and get no messages here. Unity
                    // sends OnCollisionEnter, OnCollisionStay and OnCollisionExit for such
                    // contacts when a Rigidbody is involved.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    var ra = a.Body;
                    if (ra != null && ra == b.Body || !Moves(a) && !Moves(b) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                }
            foreach (var p in touching)
                if (!now.Contains(p) && p.Item1.Live && p.Item2.Live) Pair(p, "OnTriggerExit");
            foreach (var p in now)
                Pair(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            touching = now;
        }

        static void Pair((Collider, Collider) p, string method)
        {
            if (!p.Item1.Live || !p.Item2.Live) return;
            Message(p.Item1, method, p.Item2);
            Message(p.Item2, method, p.Item1);
        }

        internal sealed class PairEq : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) a, (Collider, Collider) b) =>
                ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2) || ReferenceEquals(a.Item1, b.Item2) && ReferenceEquals(a.Item2, b.Item1);
            public int GetHashCode((Collider, Collider) p) => RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }
    }
}
