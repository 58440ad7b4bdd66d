// Stand-in for Unity's navigation (NavMesh, NavMeshAgent, NavMeshPath; engine is not available here): the walkable surface is the top of solid colliders, an agent's pivot walks its base offset above it, paths are straight lines.
using System;

namespace UnityEngine
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] corners = new Vector3[0];
        NavMeshPathStatus st = NavMeshPathStatus.PathInvalid;
        public NavMeshPathStatus status { get => st; internal set => st = value; }
        internal void Straight(Vector3 from, Vector3 to) { corners = new[] { from, to }; st = NavMeshPathStatus.PathComplete; }
        internal void Clear() { corners = new Vector3[0]; st = NavMeshPathStatus.PathInvalid; }
    }

    public static class NavMesh
    {
        static readonly string[] areas = { "Walkable", "Not Walkable", "Jump" };

        public static int GetAreaFromName(string areaName) => Array.IndexOf(areas, areaName);

        // Nearest point straight above or below on top of a solid collider; with no solid collider in range the point itself.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = default;
            // Only bit 0 (Walkable) is tested here, so a mask that names only other areas gives
            // false. Unity accepts a point on any area in the mask. CalculatePath below uses the
            // same test.
            if ((areaMask & 1) == 0) return false;
            Vector3 best = sourcePosition;
            float bestD = float.PositiveInfinity;
            bool any = false;
            foreach (var c in Physics.Live(-1))
            {
                if (c.isTrigger || Physics.Moves(c, true)) continue;
                c.Bounds(out Vector3 min, out Vector3 max);
                if (sourcePosition.x < min.x || sourcePosition.x > max.x || sourcePosition.z < min.z || sourcePosition.z > max.z) continue;
                any = true;
                float d = Math.Abs(max.y - sourcePosition.y);
                if (d <= maxDistance && d < bestD) { bestD = d; best = new Vector3(sourcePosition.x, max.y, sourcePosition.z); }
            }
            if (any && float.IsInfinity(bestD)) return false;
            hit.position = best;
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            if ((areaMask & 1) == 0) { path.Clear(); return false; }
            path.Straight(sourcePosition, targetPosition);
            return true;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        NavMeshPath current = new NavMeshPath();
        bool stopped;
        Vector3 vel;
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public Vector3 velocity { get => vel; set => vel = value; }
        internal bool hasPath => current.status != NavMeshPathStatus.PathInvalid;
        internal Vector3 destination => hasPath ? current.corners[current.corners.Length - 1] : transform.position;
        internal float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;
        internal bool isStopped => stopped;

        public NavMeshPath path
        {
            get { var p = new NavMeshPath { corners = (Vector3[])current.corners.Clone() }; p.status = current.status; return p; }
            set { current = new NavMeshPath { corners = (Vector3[])value.corners.Clone() }; current.status = value.status; }
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!isActiveAndEnabled) { path.Clear(); return false; }
            path.Straight(transform.position, targetPosition);
            return true;
        }

        // Unity's baseOffset as the editor fits it to the object: the pivot's height above the bottom of its collider.
        float BaseOffset { get { var c = GetComponent<Collider>(); if (!c) return 0f; c.Bounds(out Vector3 min, out _); return transform.position.y - min.y; } }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            if (NavMesh.SamplePosition(target, out NavMeshHit hit, 5f, 1)) target = hit.position + Vector3.up * BaseOffset;
            current = new NavMeshPath();
            current.Straight(transform.position, target);
            return true;
        }

        public void ResetPath() => current = new NavMeshPath();
        public void Resume() => stopped = false;
        public void Stop() => stopped = true;
        public void Stop(bool stopUpdates) => stopped = true;

        internal override void EngineCloned(Func<object, object> remap) => current = new NavMeshPath();

        internal override void EngineStep(float dt)
        {
            if (stopped || !hasPath) { vel = Vector3.zero; return; }
            Transform t = transform;
            Vector3 to = destination - t.position;
            float dist = to.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-3f)) { vel = Vector3.zero; return; }
            Vector3 dir = to / dist;
            // The agent moves at full speed from its first step and faces its direction at once.
            // Unity's agent speeds up by its acceleration and turns at its angularSpeed.
            t.position += dir * Math.Min(speed * dt, dist);
            Vector3 offset = Vector3.up * BaseOffset;
            if (NavMesh.SamplePosition(t.position - offset, out NavMeshHit hit, 5f, 1)) t.position = hit.position + offset;
            vel = dir * speed;
            if (Math.Abs(dir.x) + Math.Abs(dir.z) > 1e-4f) t.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
        }
    }
}
