// Stand-in for the Unity player host (engine is not available here), core part: settings, start/step/wait, lookup, logs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace StandIn
{
    public static partial class Host
    {
        static string dataPath, prefsPath;
        public static string DataPath
        {
            get => dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "Assets");
            set => dataPath = value;
        }
        public static string PrefsPath
        {
            get => prefsPath ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json");
            set => prefsPath = value;
        }
        public static readonly List<string> Logs = new List<string>();
        public static TextWriter LogWriter = Console.Out;
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void Start(int scene = 0)
        {
            Engine.Reset();
            Resources.Clear();
            Input.Axes.Clear(); Input.KeysDown.Clear(); Input.MousePos = Vector3.zero;
            Logs.Clear();
            OpenedUrls.Clear();
            UnityEngine.Random.Reseed(0);
            UnityEngine.Network.Reset();
            PlayerPrefs.Load();
            Engine.LoadLevelNow(scene);
            Engine.RunFrame();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.RunFrame();
        }

        /// <summary>
        /// Time advances only in whole steps of Engine.Dt here, so a wait is rounded up and is at
        /// least one frame, while Unity's player runs frames of varying length.
        /// </summary>
        public static void Wait(float seconds) => Step(Math.Max(1, (int)Math.Ceiling(seconds / Engine.Dt - 1e-3)));

        public static GameObject Find(string path)
        {
            string[] parts = (path ?? "").Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in Engine.AllObjects.Where(g => g.tr.parentT == null && g.name == parts[0]).ToList())
            {
                Transform t = parts.Length == 1 ? g.tr : g.tr.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }
}
