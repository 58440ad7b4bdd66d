// Stand-in for Unity's scene and prefab files (engine is not available here): builds objects from plain layout files.
// Layout files: Assets/Scenes/<n>.txt (scene n) and Assets/Resources/<path>.txt (prefab or asset), one item per line:
//   Every map scene n >= 1 without its own file uses the one shared map layout Assets/Scenes/map.txt.
//   "# ..." and blank lines are ignored; a scene's first comment "# name: X" names the level (default "Scene<n>").
//   "= Path/To/Object | tag=T | layer=9 | inactive | pos=x,y,z | rot=x,y,z | scale=x,y,z": an object, parents made as needed.
//     In a prefab the first object is the root; later paths are relative to it (or start with its name).
//   "+ TypeName | member=value | !Method": a component on the last object (RectTransform turns its Transform into one);
//     with no object line yet, the Resources file's asset itself (ScriptableObject, AudioClip, ...). Members are fields or
//     properties, public or private; "!Method" is called with no arguments once the members are set.
//   Values by member type: int/float/bool/string/enum; Vector2/3, Color, Quaternion (3 numbers = euler, 4 = x,y,z,w), Rect as "a,b,c";
//     "@Path" = object, Transform or first component of the member's type in the same file ("@Path#k": the k-th, from 0); "res:Path" = Resources.Load;
//     arrays and List<T>: elements split by ';'; UnityEvent: "@Path:Type.Method" or "@Path:Type.Method(arg)", ';'-separated;
//     "{...}"/"[...]" = JSON for other types. A backslash escapes | ; and \n. Awake/OnEnable run after the whole file is built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using StandIn;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Layout
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        class Ctx
        {
            public readonly Dictionary<string, GameObject> objs = new Dictionary<string, GameObject>();
            public readonly List<GameObject> order = new List<GameObject>();
            public bool scene;
            public string root;
            public string Full(string p) => scene || root == null || p == root || p.StartsWith(root + "/") ? p : root + "/" + p;
        }

        internal static void LoadScene(int n)
        {
            string file = Path.Combine(Host.DataPath, "Scenes", n + ".txt");
            if (n >= 1 && !File.Exists(file)) file = Path.Combine(Host.DataPath, "Scenes", "map.txt");
            // With no file, the level name still becomes "Scene<n>" and the error is only logged,
            // while in Unity a failed load leaves the current scene and its name in place.
            if (!File.Exists(file)) { Engine.LevelName = "Scene" + n; Debug.LogError("Level " + n + " is not in the build (" + file + ")"); return; }
            string[] lines = File.ReadAllLines(file);
            string first = lines.Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("#")) ?? "";
            Engine.LevelName = first.StartsWith("# name:") ? first.Substring(7).Trim() : "Scene" + n;
            Build(lines, true, null);
        }

        internal static Object LoadResource(string path, string[] lines) => Build(lines, false, path);

        static Object Build(string[] lines, bool scene, string assetPath)
        {
            var ctx = new Ctx { scene = scene };
            var work = new List<(Object target, string[] parts)>();
            GameObject cur = null;
            Object asset = null;
            bool was = Engine.Building;
            Engine.Building = true;
            try
            {
                foreach (string raw in lines)
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line[0] == '#') continue;
                    string[] parts = Split(line.Substring(1), '|').Select(p => p.Trim()).ToArray();
                    if (line[0] == '=') { cur = MakeObject(ctx, parts[0]); Options(cur, parts); continue; }
                    if (line[0] != '+') { Debug.LogError("layout: bad line: " + line); continue; }
                    Type t = FindType(parts[0]);
                    if (t == null) { Debug.LogError("layout: unknown type " + parts[0]); continue; }
                    Object target;
                    if (cur == null)
                    {
                        // A Resources file yields a single asset: later type lines before any
                        // object line are skipped without a log, whereas a Unity asset file can
                        // also hold sub-assets.
                        if (asset != null) continue;
                        target = asset = (Object)Activator.CreateInstance(t, true);
                        target.name = assetPath?.Substring(assetPath.LastIndexOf('/') + 1) ?? t.Name;
                    }
                    else if (typeof(Transform).IsAssignableFrom(t)) { if (t == typeof(RectTransform)) cur.MakeRect(); target = cur.tr; }
                    else target = Engine.AutoAdded.FirstOrDefault(c => c.go == cur && c.GetType() == t) is Component auto && Engine.AutoAdded.Remove(auto) ? auto : cur.AddComponent(t);
                    work.Add((target, parts));
                }
                // Every object whose parent has a RectTransform gets one too. ctx.order lists each
                // parent before its children, so a conversion carries down a whole branch. A Unity
                // scene can keep a plain Transform under a RectTransform.
                foreach (GameObject g in ctx.order) if (g.tr.parentT is RectTransform) g.MakeRect();
                foreach (var (target, parts) in work) Apply(ctx, target, parts);
            }
            finally { Engine.Building = was; Engine.AutoAdded.Clear(); }
            if (scene)
                foreach (GameObject g in ctx.order)
                    foreach (Component c in g.comps.ToList()) if (!c.destroyed && c.go.activeInHierarchy) Engine.Wake(c);
            return ctx.order.FirstOrDefault() ?? asset;
        }

        static GameObject MakeObject(Ctx ctx, string path)
        {
            path = ctx.Full(path.Trim('/'));
            ctx.root ??= path;
            if (ctx.objs.TryGetValue(path, out GameObject g)) return g;
            int i = path.LastIndexOf('/');
            GameObject parent = i < 0 ? null : MakeObject(ctx, path.Substring(0, i));
            g = new GameObject(path.Substring(i + 1), ctx.scene);
            if (parent != null) { g.tr.parentT = parent.tr; parent.tr.kids.Add(g.tr); }
            ctx.objs[path] = g;
            ctx.order.Add(g);
            return g;
        }

        static void Options(GameObject g, string[] parts)
        {
            foreach (string p in parts.Skip(1))
            {
                int e = p.IndexOf('=');
                string k = e < 0 ? p : p.Substring(0, e).Trim(), v = e < 0 ? "" : p.Substring(e + 1).Trim();
                switch (k)
                {
                    case "inactive": g.selfActive = false; break;
                    case "tag": g.tag = v; break;
                    case "layer": g.layer = int.TryParse(v, out int l) ? l : LayerMask.NameToLayer(v); break;
                    case "pos": g.tr.lp = (Vector3)Value(null, v, typeof(Vector3)); break;
                    case "rot": g.tr.lr = (Quaternion)Value(null, v, typeof(Quaternion)); break;
                    case "scale": g.tr.ls = (Vector3)Value(null, v, typeof(Vector3)); break;
                    default: Debug.LogError("layout: unknown option " + p); break;
                }
            }
        }

        static void Apply(Ctx ctx, Object target, string[] parts)
        {
            foreach (string p in parts.Skip(1))
            {
                try
                {
                    if (p.StartsWith("!"))
                    {
                        MethodInfo m = Engine.FindMethod(target.GetType(), p.Substring(1).Trim(), 0);
                        if (m == null) Debug.LogError("layout: no method " + p + " on " + target.GetType().Name);
                        else m.Invoke(target, null);
                        continue;
                    }
                    int e = p.IndexOf('=');
                    string name = e < 0 ? p : p.Substring(0, e).Trim(), v = e < 0 ? "" : p.Substring(e + 1).Trim();
                    MemberInfo mi = null;
                    for (Type t = target.GetType(); t != null && mi == null; t = t.BaseType)
                        mi = (MemberInfo)t.GetField(name, All) ?? t.GetProperty(name, All);
                    if (mi == null) { Debug.LogError("layout: no member " + name + " on " + target.GetType().Name); continue; }
                    var f = mi as FieldInfo;
                    var pr = mi as PropertyInfo;
                    Type mt = f?.FieldType ?? pr.PropertyType;
                    object val;
                    if (typeof(UnityEventBase).IsAssignableFrom(mt))
                    {
                        var ev = (UnityEventBase)(f != null ? f.GetValue(target) : pr.GetValue(target)) ?? (UnityEventBase)Activator.CreateInstance(mt, true);
                        foreach (string call in Split(v, ';').Select(s => s.Trim()).Where(s => s.Length > 0)) Wire(ctx, ev, call);
                        val = ev;
                    }
                    else val = Value(ctx, v, mt);
                    if (f != null) f.SetValue(target, val);
                    else if (pr.SetMethod != null) pr.SetValue(target, val);
                    else if (!(typeof(UnityEventBase).IsAssignableFrom(mt))) Debug.LogError("layout: " + name + " is read-only");
                }
                catch (Exception ex) { Debug.LogError("layout: " + target.GetType().Name + " " + p + ": " + (ex.InnerException ?? ex).Message); }
            }
        }

        static void Wire(Ctx ctx, UnityEventBase ev, string call)
        {
            int colon = call.IndexOf(':');
            string path = call.Substring(1, colon - 1), rest = call.Substring(colon + 1), arg = null;
            int paren = rest.IndexOf('(');
            if (paren >= 0) { arg = rest.Substring(paren + 1, rest.LastIndexOf(')') - paren - 1); rest = rest.Substring(0, paren); }
            int dot = rest.LastIndexOf('.');
            string typeName = rest.Substring(0, dot), method = rest.Substring(dot + 1);
            GameObject g = Ref(ctx, path);
            Type t = FindType(typeName);
            Object target = t == typeof(GameObject) ? g : g?.GetComponent(t);
            if (!target) { Debug.LogError("layout: no " + typeName + " on " + path); return; }
            MethodInfo m = arg != null ? Engine.FindMethod(target.GetType(), method, 1) : Engine.FindMethod(target.GetType(), method, 0) ?? Engine.FindMethod(target.GetType(), method, 1);
            if (m == null) { Debug.LogError("layout: no method " + typeName + "." + method); return; }
            // The argument is read with Value for any parameter type, such as a Vector3 or an
            // enum. Unity's persistent calls take only an int, float, string, bool or
            // UnityEngine.Object argument.
            ev.AddPersistent(target, m, arg == null ? null : Value(ctx, arg, m.GetParameters()[0].ParameterType));
        }

        static GameObject Ref(Ctx ctx, string path)
        {
            if (ctx.objs.TryGetValue(ctx.Full(path.Trim('/')), out GameObject g)) return g;
            Debug.LogError("layout: no object " + path);
            return null;
        }

        static float[] Nums(string v) => v.Split(',').Select(x => float.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();

        static object Value(Ctx ctx, string v, Type t)
        {
            if (t == typeof(string)) return Unescape(v);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                if (v.StartsWith("[") && !typeof(Object).IsAssignableFrom(et)) return JsonConvert.DeserializeObject(v, t);
                object[] items = v.Length == 0 ? new object[0] : Split(v, ';').Select(s => Value(ctx, s.Trim(), et)).ToArray();
                if (t.IsArray) { Array a = Array.CreateInstance(et, items.Length); for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i); return a; }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (v.StartsWith("@") && ctx != null)
            {
                int hash = v.LastIndexOf('#'), k = hash > 0 && int.TryParse(v.Substring(hash + 1), out int n) ? n : 0;
                GameObject g = Ref(ctx, v.Substring(1, (k > 0 ? hash : v.Length) - 1));
                if (g == null || t == typeof(GameObject) || t == typeof(Object) || t == typeof(object)) return g;
                return t == typeof(Transform) ? g.tr : k > 0 ? g.comps.Where(t.IsInstanceOfType).ElementAtOrDefault(k) : g.GetComponent(t);
            }
            if (v.StartsWith("res:")) return Resources.Load(v.Substring(4).Trim(), typeof(Object).IsAssignableFrom(t) ? t : null);
            if (t.IsEnum) return Enum.Parse(t, v, true);
            if (t == typeof(bool)) return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector3)) { float[] n = Nums(v); return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f); }
            if (t == typeof(Vector2)) { float[] n = Nums(v); return new Vector2(n[0], n[1]); }
            if (t == typeof(Color)) { float[] n = Nums(v); return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f); }
            if (t == typeof(Color32)) { float[] n = Nums(v); return new Color32((byte)n[0], (byte)n[1], (byte)n[2], n.Length > 3 ? (byte)n[3] : (byte)255); }
            if (t == typeof(Rect)) { float[] n = Nums(v); return new Rect(n[0], n[1], n[2], n[3]); }
            if (t == typeof(Quaternion)) { float[] n = Nums(v); return n.Length == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(n[0], n[1], n[2]); }
            if (v.StartsWith("{") || v.StartsWith("[")) return JsonConvert.DeserializeObject(v, t);
            if (v.Length == 0 && !t.IsValueType) return null;
            throw new FormatException("cannot read '" + v + "' as " + t.Name);
        }

        static List<string> Split(string s, char sep)
        {
            var res = new List<string>();
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { sb.Append(s[i]).Append(s[++i]); continue; }
                if (s[i] == sep) { res.Add(sb.ToString()); sb.Clear(); continue; }
                sb.Append(s[i]);
            }
            res.Add(sb.ToString());
            return res;
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '\\' && i + 1 < s.Length) sb.Append(s[++i] == 'n' ? '\n' : s[i]);
                else sb.Append(s[i]);
            return sb.ToString();
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = Search(name);
            if (t == null)
            {
                var known = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
                foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    if (!known.Contains(Path.GetFileNameWithoutExtension(dll)))
                        try { Assembly.LoadFrom(dll); } catch (Exception) { }
                t = Search(name);
            }
            return types[name] = t;
        }

        static Type Search(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                Type hit = ts.FirstOrDefault(x => (x.FullName == name || x.Name == name) && typeof(Object).IsAssignableFrom(x));
                if (hit != null) return hit;
            }
            return null;
        }
    }
}
