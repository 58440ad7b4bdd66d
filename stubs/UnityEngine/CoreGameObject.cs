// Stand-in for Unity's UnityEngine.GameObject (engine is not available here): component list, tag, layer, active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform tr;
        internal readonly List<Component> comps = new List<Component>();
        internal bool selfActive = true, keep, inScene;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object", true) { }
        internal GameObject(string n, bool scene)
        {
            name = n;
            inScene = scene;
            tr = new Transform();
            Attach(tr);
            if (scene) Engine.AllObjects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any string is stored as the tag here, while Unity throws when the tag is not defined in
        /// the tag manager.
        /// </summary>
        public string tag { get => tagName; set => tagName = value; }
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => inScene && !destroyed && ActiveChain;
        internal bool ActiveChain
        {
            get { for (Transform t = tr; t != null; t = t.parentT) if (!t.go.selfActive) return false; return true; }
        }

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        internal void Attach(Component c) { c.go = this; comps.Add(c); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return tr;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.type != null && GetComponent(rc.type) == null && AddComponent(rc.type) is Component req && Engine.Building) Engine.AutoAdded.Add(req);
            if (componentType == typeof(RectTransform) || NeedsRect(componentType)) MakeRect();
            if (componentType == typeof(RectTransform)) return tr;
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy && !Engine.Building) Engine.Wake(c);
            return c;
        }

        static bool NeedsRect(Type t)
        {
            for (; t != null; t = t.BaseType) if (t.Name == "UIBehaviour" || t.Name == "Canvas") return true;
            return false;
        }

        internal void MakeRect()
        {
            if (tr is RectTransform) return;
            var r = new RectTransform { lp = tr.lp, lr = tr.lr, ls = tr.ls, parentT = tr.parentT };
            r.kids.AddRange(tr.kids);
            foreach (Transform k in r.kids) k.parentT = r;
            if (tr.parentT != null) tr.parentT.kids[tr.parentT.kids.IndexOf(tr)] = r;
            r.go = this;
            comps[comps.IndexOf(tr)] = r;
            tr.destroyed = true;
            tr = r;
        }

        IEnumerable<Component> Live => comps.Where(c => !c.destroyed);
        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => Live.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (includeInactive || ActiveChain) Collect(tr, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool inactive, List<T> list)
        {
            list.AddRange(t.go.Live.OfType<T>());
            foreach (Transform k in t.kids) if (inactive || k.go.selfActive) Collect(k, inactive, list);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Engine.AllObjects.ToArray())
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.tr;
                int i = parts.Length - 1;
                while (i > 0 && t.parentT != null && t.parentT.go.name == parts[i - 1]) { t = t.parentT; i--; }
                if (i == 0 && (!name.StartsWith("/") || t.parentT == null)) return g;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.AllObjects.Where(g => g.tagName == tag && g.activeInHierarchy).ToArray();
    }
}
