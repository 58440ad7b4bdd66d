// Stand-in for Unity's static services (engine is not available here): Time, Application, SceneManager, Resources, PlayerPrefs, Debug, Input, KeyCode, Screen, SystemInfo, WWW, JsonUtility, GUI, RenderSettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.Delta;
        public static float fixedDeltaTime { get => Engine.FixedDelta; set => Engine.FixedDelta = value; }
        public static float time => (float)Engine.Now;
        public static float timeScale { get => Engine.TimeScale; set => Engine.TimeScale = Math.Max(0f, value); }
        public static float timeSinceLevelLoad => (float)(Engine.Now - Engine.LevelStart);
    }

    public static class Application
    {
        /// <summary>
        /// This is a fixed value in this stub. Unity returns the identifier set in the player
        /// settings.
        /// </summary>
        public static string bundleIdentifier => "com.example.game";
        public static string dataPath => Host.DataPath;
        public static int loadedLevel => Engine.Level;
        public static string loadedLevelName => Engine.LevelName;
        public static void LoadLevel(int index) => Engine.PendingLevel = index;
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { framesLeft = 4, onDone = () => Engine.LoadLevelNow(index) };
            Engine.Loads.Add(op);
            return op;
        }
        /// <summary>
        /// The URL is only logged and recorded in Host.OpenedUrls. Unity hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); Host.OpenedUrls.Add(url); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> blanks = new Dictionary<(string, Type), Object>();
        static readonly string[] art = { "AudioClip", "Sprite", "Texture", "Texture2D", "Material", "Shader", "Mesh", "AnimationClip" };

        internal static void Clear()
        {
            foreach (Object o in loaded.Values.Concat(blanks.Values)) o.destroyed = true;
            loaded.Clear(); blanks.Clear();
        }

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (path == null) return null;
            if (!loaded.TryGetValue(path, out Object o) || !o)
            {
                string file = Path.Combine(Host.DataPath, "Resources", path + ".txt"), dir = Path.GetDirectoryName(file);
                // Resource paths are not case sensitive, as in Unity.
                if (!File.Exists(file) && Directory.Exists(dir)) file = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(f, file, StringComparison.OrdinalIgnoreCase)) ?? file;
                o = File.Exists(file) ? Layout.LoadResource(path, File.ReadAllLines(file)) : null;
                if (o) loaded[path] = o;
            }
            if (o)
            {
                if (type == null || type.IsInstanceOfType(o)) return o;
                return o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
            }
            // Unity gives null for a missing asset. This stub instead makes and caches a blank
            // instance named after the last path segment when the requested type is one of the art
            // types above.
            if (type == null || !art.Contains(type.Name)) return null;
            if (!blanks.TryGetValue((path, type), out Object b) || !b)
            {
                Type make = type.IsAbstract ? Layout.FindType(type.Name + "2D") : type;
                b = (Object)Activator.CreateInstance(make, true);
                b.name = path.Substring(path.LastIndexOf('/') + 1);
                blanks[(path, type)] = b;
            }
            return b;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Host.DataPath, "Resources", path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*.txt", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.GetRelativePath(Path.Combine(Host.DataPath, "Resources"), f)[..^4].Replace('\\', '/'), systemTypeInstance))
                .Where(o => o).ToArray();
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var k in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) loaded.Remove(k);
            foreach (var k in blanks.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) blanks.Remove(k);
        }
        public static AsyncOperation UnloadUnusedAssets()
        {
            Engine.Assets.RemoveAll(a => a.destroyed);
            return new AsyncOperation();
        }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static Store s = new Store();

        internal static void Load()
        {
            string f = Host.PrefsPath;
            s = File.Exists(f) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(f)) ?? new Store() : new Store();
        }
        static void Save()
        {
            string f = Host.PrefsPath, dir = Path.GetDirectoryName(Path.GetFullPath(f));
            Directory.CreateDirectory(dir);
            File.WriteAllText(f, JsonConvert.SerializeObject(s, Formatting.Indented));
        }
        static void Drop(string key) { s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key); }

        public static bool HasKey(string key) => s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => s.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key) => s.floats.TryGetValue(key, out float v) ? v : 0f;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => s.strings.TryGetValue(key, out string v) ? v : defaultValue;
        /// <summary>
        /// Each setter here writes the whole store to disk at once. Unity keeps changes in memory
        /// until PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { Drop(key); s.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Drop(key); s.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Drop(key); s.strings[key] = value ?? ""; Save(); }
    }

    public static class Debug
    {
        static void Write(string line)
        {
            Host.Logs.Add(line);
            Host.LogWriter?.WriteLine(line);
        }
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("ERROR: " + (message?.ToString() ?? "Null"));
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { None = 0, Comma = 44, Period = 46 }

    public static class Input
    {
        internal static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static Vector3 MousePos;
        public static Vector3 mousePosition => MousePos;
        /// <summary>
        /// An axis that was never set reads as 0 in this stub. Unity throws an ArgumentException
        /// for an axis not defined in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 in this stub. Unity reports the actual window or
        /// display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class SystemInfo
    {
        static string id;
        public static string deviceUniqueIdentifier =>
            id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
        public static bool supportsImageEffects => false;
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string body;
        /// <summary>
        /// The request runs synchronously inside the constructor, and any failure leaves empty
        /// text. Unity's WWW downloads in the background and reports failures through an error
        /// property.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                var b = new UriBuilder(url);
                string ip = Hosts().TryGetValue(b.Host, out string mapped) ? mapped : null;
                var req = new HttpRequestMessage(HttpMethod.Get, url);
                if (ip != null) { req.Headers.Host = b.Uri.Authority; b.Host = ip; req.RequestUri = b.Uri; }
                using HttpResponseMessage res = http.Send(req);
                body = res.IsSuccessStatusCode ? new StreamReader(res.Content.ReadAsStream()).ReadToEnd() : "";
            }
            catch (Exception) { body = ""; }
        }
        static Dictionary<string, string> Hosts()
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string file = Path.Combine(Host.DataPath, "hosts.txt");
            if (File.Exists(file))
                foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).Where(p => p.Length >= 2 && !p[0].StartsWith("#")))
                    map[p[0]] = p[1];
            foreach (string[] p in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(',').Select(x => x.Split('=')).Where(p => p.Length == 2))
                map[p[0].Trim()] = p[1].Trim();
            return map;
        }
        public string text => body ?? "";
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public void Dispose() => body = null;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft.Json here also fills properties and dictionaries, which Unity's JsonUtility
        /// does not.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { int n = 0; while (File.Exists(Path.Combine(Host.DataPath, "Scenes", n + ".txt"))) n++; return n; }
        }
    }
}
