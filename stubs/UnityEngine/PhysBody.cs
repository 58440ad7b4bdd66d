// Stand-in for Unity's UnityEngine.Rigidbody, Joint and FixedJoint (engine is not available here): forces, gravity and a stop on contact.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>
        /// Fixed here, unlike Unity, where Physics.gravity can be changed at run time.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal float mass = 1f;
        internal bool useGravity = true, isKinematic;
        Vector3 vel, force;
        HashSet<Collider> contacts = new HashSet<Collider>();

        /// <summary>
        /// Only stored. Rotation is never simulated here, whereas in Unity this flag stops physics
        /// from rotating the body.
        /// </summary>
        public bool freezeRotation { get; set; }
        public Vector3 velocity { get => vel; set => vel = value; }
        public void AddForce(Vector3 force) => this.force += force;

        internal override void EngineCloned(Func<object, object> remap) => contacts = new HashSet<Collider>();

        internal override void EngineStep(float dt)
        {
            foreach (var j in GetComponents<Joint>())
                if (j.connectedBody)
                {
                    transform.position = j.connectedBody.transform.position + j.offset;
                    vel = j.connectedBody.vel; force = Vector3.zero;
                    return;
                }
            if (isKinematic) { force = Vector3.zero; return; }
            vel += force * (dt / mass);
            force = Vector3.zero;
            if (useGravity) vel += gravity * dt;
            if (vel == Vector3.zero) return;
            Transform t = transform;
            Vector3 from = t.position, move = vel * dt;
            var mine = Array.FindAll(GetComponentsInChildren<Collider>(), c => c.Live && !c.isTrigger);
            if (mine.Length == 0) { t.position = from + move; return; }
            var solid = Physics.Live(-1);
            solid.RemoveAll(o => o.isTrigger || o.Under(t) || Array.Exists(mine, m => m.Overlaps(o)));
            var now = new HashSet<Collider>();
            int n = Math.Min(20, 1 + (int)(move.magnitude / 0.25f));
            float lo = 0f, hi = 1f;
            for (int k = 1; k <= n && now.Count == 0; k++)
            {
                t.position = from + move * ((float)k / n);
                foreach (var o in solid) foreach (var m in mine) if (m.Overlaps(o)) { now.Add(o); break; }
                if (now.Count == 0) lo = (float)k / n; else hi = (float)k / n;
            }
            if (now.Count == 0) { contacts = now; return; }
            for (int i = 0; i < 8; i++)
            {
                float mid = (lo + hi) / 2;
                t.position = from + move * mid;
                if (Hits(mine, now)) hi = mid; else lo = mid;
            }
            t.position = from + move * lo;
            // Any contact zeroes the whole velocity, with none of the bounce, sliding or friction
            // that Unity's solver gives.
            vel = Vector3.zero;
            foreach (var o in now)
            {
                if (contacts.Contains(o) || !o.Live) continue;
                Physics.Message(mine[0], "OnCollisionEnter", new Collision { other = o });
                Physics.Message(o, "OnCollisionEnter", new Collision { other = mine[0] });
            }
            contacts = now;
        }

        static bool Hits(Collider[] mine, HashSet<Collider> others)
        {
            foreach (var o in others) foreach (var m in mine) if (m.Overlaps(o)) return true;
            return false;
        }
    }

    public class Joint : Component
    {
        Rigidbody body;
        internal Vector3 offset;
        public Rigidbody connectedBody
        {
            get => body;
            set { body = value; if (value) offset = transform.position - value.transform.position; }
        }
    }

    public class FixedJoint : Joint { }
}
