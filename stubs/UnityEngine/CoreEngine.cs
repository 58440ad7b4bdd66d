// Stand-in for the Unity player loop (engine is not available here): object registry, script messages, frame order, coroutines, Invoke, Destroy, Instantiate, level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this step times TimeScale, so frame timing is the
        /// same on every run. In Unity, deltaTime instead follows how long each real frame took.
        /// </summary>
        internal const float Dt = 1f / 30f;
        internal static readonly List<GameObject> AllObjects = new List<GameObject>();
        internal static readonly List<Object> Assets = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double due, float rate)> Invokes = new List<(MonoBehaviour, string, double, float)>();
        internal static readonly List<Component> AutoAdded = new List<Component>();
        internal static readonly List<AsyncOperation> Loads = new List<AsyncOperation>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int Frame, Level = -1, PendingLevel = -1;
        internal static double Now, LevelStart, FixedAcc;
        internal static float Delta = Dt, TimeScale = 1f, FixedDelta = 0.02f;
        internal static bool Building;
        internal static string LevelName = "";

        internal static void Log(string s) => Debug.Log(s);

        internal static void Reset()
        {
            foreach (GameObject g in AllObjects) { g.destroyed = true; g.comps.ForEach(c => c.destroyed = true); }
            Assets.ForEach(a => a.destroyed = true);
            AllObjects.Clear(); Assets.Clear(); Coroutines.Clear(); Invokes.Clear(); Loads.Clear(); doomed.Clear();
            Frame = 0; Now = LevelStart = FixedAcc = 0; Delta = Dt; TimeScale = 1f; FixedDelta = 0.02f; Level = PendingLevel = -1;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            var key = (t, name, argc);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type b = t; b != null && m == null; b = b.BaseType)
                m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == argc);
            return methods[key] = m;
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string at = (e.StackTrace ?? "").Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0) ?? "";
            Debug.LogError(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " " + at : ""));
        }

        static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(mb, args) is IEnumerator e) StartCo(mb, e, m.Name);
            }
            catch (Exception ex) { Report(ex); }
        }

        internal static bool Call(Component c, string name)
        {
            if (!(c is MonoBehaviour mb) || c.destroyed) return false;
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            if (m == null) return false;
            Run(mb, m, null);
            return true;
        }

        internal static bool Send(GameObject go, string method, object arg)
        {
            bool any = false;
            foreach (Component c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                Type t = c.GetType();
                MethodInfo m = arg != null ? FindMethod(t, method, 1) ?? FindMethod(t, method, 0) : FindMethod(t, method, 0) ?? FindMethod(t, method, 1);
                if (m == null) continue;
                any = true;
                Run(mb, m, m.GetParameters().Length == 1 ? new[] { Fit(arg, m.GetParameters()[0].ParameterType) } : null);
            }
            return any;
        }

        internal static object Fit(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            try
            {
                if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt32(v));
                if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception) { }
            return v;
        }

        // ---- lifecycle ----
        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && c.go.activeInHierarchy && c is Behaviour b && b.isEnabled) Call(c, "OnEnable");
        }

        static void Gather(Transform t, List<Component> list, bool all)
        {
            list.AddRange(t.go.comps);
            foreach (Transform k in t.kids) if (all || k.go.selfActive) Gather(k, list, all);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            var list = new List<Component>();
            Gather(go.tr, list, false);
            foreach (Component c in list)
            {
                if (c.destroyed) continue;
                if (nowActive) { if (c.go.activeInHierarchy) Wake(c); }
                else if (c.awoken && c is Behaviour b && b.isEnabled && !c.go.activeInHierarchy) Call(c, "OnDisable");
            }
            if (!nowActive) foreach (Coroutine co in Coroutines) if (!co.owner.go.activeInHierarchy) co.done = true;
        }

        static bool Live(Component c) => !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.isEnabled);

        static List<Component> LiveComponents()
        {
            var list = new List<Component>();
            foreach (GameObject g in AllObjects) if (g.activeInHierarchy) list.AddRange(g.comps);
            return list;
        }

        static void Broadcast(string msg)
        {
            foreach (Component c in LiveComponents()) if (c is MonoBehaviour && c.started && Live(c)) Call(c, msg);
        }

        internal static void RunFrame()
        {
            Frame++;
            Delta = Dt * TimeScale;
            Now += Delta;
            foreach (Component c in LiveComponents())
                if (c is MonoBehaviour && !c.started && Live(c)) { c.started = true; Call(c, "Start"); }
            // As many fixed steps as the frame's time holds (none while paused), as Unity does.
            for (FixedAcc += Delta; FixedAcc >= FixedDelta - 1e-6; FixedAcc -= FixedDelta) Broadcast("FixedUpdate");
            foreach (Component c in LiveComponents())
                if (Live(c)) try { c.EngineStep(Delta); } catch (Exception e) { Report(e); }
            // Physics.Step is called once per frame, after all of the frame's FixedUpdate calls,
            // and also in frames that have no fixed step. Unity instead simulates physics after
            // each fixed step.
            try { Physics.Step(); } catch (Exception e) { Report(e); }
            Broadcast("Update");
            RunInvokes();
            StepCoroutines(false);
            Broadcast("LateUpdate");
            StepCoroutines(true);
            foreach (var d in doomed.Where(d => d.at <= Now + 1e-6).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
            foreach (AsyncOperation op in Loads.ToList())
            {
                op.framesLeft--;
                op.prog = Math.Min(0.9f, op.prog + 0.3f);
                if (op.framesLeft <= 0) { Loads.Remove(op); op.onDone?.Invoke(); }
            }
            if (PendingLevel >= 0) { int n = PendingLevel; PendingLevel = -1; LoadLevelNow(n); }
            Input.KeysDown.Clear();
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate = 0f)
        {
            if (FindMethod(mb.GetType(), name, 0) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            Invokes.Add((mb, name, Now + time, rate));
        }

        static void RunInvokes()
        {
            foreach (var inv in Invokes.Where(i => i.due <= Now + 1e-6).OrderBy(i => i.due).ToList())
            {
                if (!Invokes.Remove(inv) || inv.target.destroyed) continue;
                if (inv.rate > 0f) Invokes.Add((inv.target, inv.method, inv.due + inv.rate, inv.rate));
                Run(inv.target, FindMethod(inv.target.GetType(), inv.method, 0), null);
            }
            Invokes.RemoveAll(i => i.target.destroyed);
        }

        // ---- coroutines ----
        internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, root = e, name = name };
            co.stack.Push(e);
            Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.stepFrame = Frame;
            co.endOfFrame = false; co.waitCo = null; co.waitOp = null; co.resumeAt = 0;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Report(ex); co.done = true; break; }
                if (co.done) break;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeAt = Now + w.seconds; return;
                    case WaitForEndOfFrame _: co.endOfFrame = true; return;
                    case Coroutine c: if (!c.done) { co.waitCo = c; return; } continue;
                    case AsyncOperation op: if (!op.isDone) { co.waitOp = op; return; } continue;
                    case IEnumerator inner: co.stack.Push(inner); continue;
                    default: return;
                }
            }
            Coroutines.Remove(co);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in Coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; Coroutines.Remove(co); continue; }
                if (co.endOfFrame != endOfFrame || (!endOfFrame && co.stepFrame == Frame)) continue;
                if (co.resumeAt > Now + 1e-6 || (co.waitCo != null && !co.waitCo.done) || (co.waitOp != null && !co.waitOp.isDone)) continue;
                Advance(co);
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t) => doomed.Add((obj, Now + t));

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                var list = new List<Component>();
                Gather(g.tr, list, true);
                foreach (Component c in list)
                    if (c.awoken && c is Behaviour b && b.isEnabled && c.go.activeInHierarchy) Call(c, "OnDisable");
                foreach (Component c in list) if (c.awoken) Call(c, "OnDestroy");
                g.tr.parentT?.kids.Remove(g.tr);
                g.tr.parentT = null;
                foreach (Component c in list) { c.destroyed = true; c.go.destroyed = true; AllObjects.Remove(c.go); }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c.awoken && c is Behaviour b && b.isEnabled && c.go.activeInHierarchy) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else { o.destroyed = true; Assets.Remove(o); }
            foreach (Coroutine co in Coroutines) if (co.owner.destroyed) co.done = true;
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            if (type == typeof(GameObject)) return AllObjects.Where(g => g.activeInHierarchy).ToList();
            return AllObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps)
                .Concat(Assets).Where(o => !o.destroyed && type.IsInstanceOfType(o)).ToList();
        }

        // ---- instantiate ----
        internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                // Assets that are neither GameObjects nor components are copied shallowly, so
                // arrays, lists and other reference fields in the copy are the same objects as in
                // the original. Unity's Instantiate copies their serialized data instead.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) Assets.Add(copy);
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CopyTree(src.tr, null, map, pairs);
            Func<object, object> remap = v => v != null && map.TryGetValue(v, out object n) ? n : v;
            foreach (var (from, to) in pairs) CopyFields(from, to, remap);
            foreach (var (from, to) in pairs) try { to.EngineCloned(remap); } catch (Exception e) { Report(e); }
            root.name = src.name + "(Clone)";
            if (place) { root.tr.lp = pos; root.tr.lr = rot; }
            else if (src.tr.parentT != null) { root.tr.lp = src.tr.position; root.tr.lr = src.tr.rotation; }
            if (root.activeInHierarchy)
            {
                var list = new List<Component>();
                Gather(root.tr, list, false);
                foreach (Component c in list) if (!c.destroyed && c.go.activeInHierarchy) Wake(c);
            }
            return (Object)map[original];
        }

        static GameObject CopyTree(Transform t, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject s = t.go, g = new GameObject(s.name, true);
            if (t is RectTransform) g.MakeRect();
            g.selfActive = s.selfActive; g.tag = s.tag; g.layer = s.layer;
            map[s] = g; map[t] = g.tr;
            g.tr.lp = t.lp; g.tr.lr = t.lr; g.tr.ls = t.ls;
            if (t is RectTransform) pairs.Add((t, g.tr));
            if (parent != null) { g.tr.parentT = parent; parent.kids.Add(g.tr); }
            foreach (Component c in s.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform k in t.kids) CopyTree(k, g.tr, map, pairs);
            return g;
        }

        static readonly Assembly engineAsm = typeof(Object).Assembly;

        static bool Serialized(FieldInfo f) =>
            !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Storable(f.FieldType);

        static bool Storable(Type t)
        {
            if (t.IsArray) t = t.GetElementType();
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine"
                || typeof(Events.UnityEventBase).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        static void CopyFields(object from, object to, Func<object, object> remap)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == engineAsm || Serialized(f))
                        f.SetValue(to, CopyValue(f.GetValue(from), remap, 0));
        }

        internal static object CopyValue(object v, Func<object, object> remap, int depth)
        {
            if (v == null) return null;
            if (v is Object) return remap(v);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.Namespace == "UnityEngine" && t.IsValueType || depth > 8) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), remap, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(CopyValue(e, remap, depth + 1));
                return n;
            }
            if (!(t.IsDefined(typeof(SerializableAttribute), false) || v is Events.UnityEventBase) || t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System")) return v;
            object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) || b.Assembly == engineAsm && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(c, CopyValue(f.GetValue(v), remap, depth + 1));
            return c;
        }

        // ---- levels ----
        internal static void LoadLevelNow(int n)
        {
            foreach (GameObject g in AllObjects.Where(g => g.tr.parentT == null && !g.keep).ToList()) DestroyNow(g);
            Level = n;
            LevelStart = Now;
            Layout.LoadScene(n);
        }
    }
}
