// Stand-in for Unity's UnityEngine.Transform and RectTransform (engine is not available here): parent/children tree, local TRS composed into world space.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public void SetParent(Transform parent) => Reparent(parent, true);
        internal void Reparent(Transform p, bool keepWorld)
        {
            if (p == parentT) return;
            for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
            bool was = go.activeInHierarchy;
            Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
            parentT?.kids.Remove(this);
            parentT = p;
            p?.kids.Add(this);
            if (keepWorld)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
            }
            if (was != go.activeInHierarchy) Engine.ActiveChanged(go, !was);
        }
        static float Div(float a, float b) => Math.Abs(b) < 1e-12f ? a : a / b;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value.x, value.y, value.z); }
        /// <summary>
        /// This is internal in this stub but public in Unity.
        /// </summary>
        internal Vector3 lossyScale { get { Vector3 p = parentT == null ? Vector3.one : parentT.lossyScale; return new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z); } }

        internal Vector3 WorldPoint(Vector3 p) { Vector3 s = lossyScale; return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z); }
        internal Vector3 LocalPoint(Vector3 w)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (w - position), s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public Vector3 position
        {
            get => parentT == null ? lp : parentT.WorldPoint(lp);
            set => lp = parentT == null ? value : parentT.LocalPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : Quaternion.Mul(parentT.rotation, lr);
            set => lr = parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = CoreMath.Look(value, Vector3.up); }
        public Vector3 right { get => rotation * new Vector3(1, 0, 0); set => rotation = Quaternion.FromToRotation(new Vector3(1, 0, 0), value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => kids.Count;
        public int GetChildCount() => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.kids.FirstOrDefault(k => k.go.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string n) => Find(n);

        public void LookAt(Transform target, Vector3 worldUp) => rotation = CoreMath.Look(target.position - position, worldUp);
        public void LookAt(Vector3 worldPosition) => rotation = CoreMath.Look(worldPosition - position, Vector3.up);
        public void Rotate(float xAngle, float yAngle, float zAngle) => lr = Quaternion.Mul(lr, Quaternion.Euler(xAngle, yAngle, zAngle));
        public void SetAsLastSibling()
        {
            if (parentT != null) { parentT.kids.Remove(this); parentT.kids.Add(this); }
            else if (Engine.AllObjects.Remove(go)) Engine.AllObjects.Add(go);
        }

        /// <summary>
        /// The children are copied when enumeration starts, so changes made during a foreach are
        /// not seen. Unity's enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f), size = new Vector2(100f, 100f);
        public Vector2 anchorMin { get => aMin; set => aMin = value; }
        public Vector2 anchorMax { get => aMax; set => aMax = value; }
        /// <summary>
        /// This is a plain stored value in this stub, not tied to localPosition or position as it
        /// is in Unity.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector2 pivot { get => piv; set => piv = value; }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 offsetMin
        {
            get => anchoredPosition - new Vector2(size.x * piv.x, size.y * piv.y);
            set
            {
                Vector2 d = value - offsetMin;
                size = size - d;
                anchoredPosition += new Vector2(d.x * (1 - piv.x), d.y * (1 - piv.y));
            }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + new Vector2(size.x * (1 - piv.x), size.y * (1 - piv.y));
            set
            {
                Vector2 d = value - offsetMax;
                size = size + d;
                anchoredPosition += new Vector2(d.x * piv.x, d.y * piv.y);
            }
        }
        public Rect rect
        {
            get
            {
                Vector2 p = parentT is RectTransform pr ? pr.rect.size : new Vector2(Screen.width, Screen.height);
                float w = p.x * (aMax.x - aMin.x) + size.x, h = p.y * (aMax.y - aMin.y) + size.y;
                return new Rect(-piv.x * w, -piv.y * h, w, h);
            }
        }
    }

    internal static class CoreMath
    {
        static Quaternion Q(double x, double y, double z, double w) => new Quaternion((float)x, (float)y, (float)z, (float)w);
        static Vector3 Norm(Vector3 v) { float m = v.magnitude; return m < 1e-6f ? Vector3.zero : v / m; }
        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        internal static Quaternion Look(Vector3 fwd, Vector3 upv)
        {
            Vector3 f = Norm(fwd);
            if (f == Vector3.zero) return Quaternion.identity;
            Vector3 r = Norm(Cross(upv, f));
            if (r == Vector3.zero) return Quaternion.FromToRotation(Vector3.forward, f);
            Vector3 u = Cross(f, r);
            double tr = r.x + u.y + f.z, s;
            if (tr > 0) { s = Math.Sqrt(tr + 1) * 2; return Q((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4); }
            if (r.x > u.y && r.x > f.z) { s = Math.Sqrt(1 + r.x - u.y - f.z) * 2; return Q(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
            if (u.y > f.z) { s = Math.Sqrt(1 + u.y - r.x - f.z) * 2; return Q((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s); }
            s = Math.Sqrt(1 + f.z - r.x - u.y) * 2; return Q((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
        }
    }
}
