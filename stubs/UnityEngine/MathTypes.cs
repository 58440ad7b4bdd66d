// Stand-in for Unity's UnityEngine.Color, Color32, Mathf, Rect, LayerMask, Ray and Random (engine is not available here): plain value types and a seeded generator.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f, 1f);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Mathf
    {
        internal const float Deg2Rad = MathF.PI / 180f, Rad2Deg = 180f / MathF.PI;
        internal static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
        public static float Abs(float f) => MathF.Abs(f);
        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Floor(float f) => MathF.Floor(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Min(params float[] values)
        {
            if (values.Length == 0) return 0f;
            float m = values[0];
            foreach (float v in values) if (v < m) m = v;
            return m;
        }
        public static float Round(float f) => MathF.Round(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public struct Rect
    {
        internal float x, y;
        float w, h;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; w = width; h = height; }
        public float width { get => w; set => w = value; }
        public float height { get => h; set => h = value; }
        public Vector2 size { get => new Vector2(w, h); set { w = value.x; h = value.y; } }
        /// <summary>
        /// Points inside a rect with negative width or height count as contained here, as Unity's
        /// Contains does only when allowInverse is true.
        /// </summary>
        internal bool Contains(Vector2 p) => p.x >= Math.Min(x, x + w) && p.x < Math.Max(x, x + w) && p.y >= Math.Min(y, y + h) && p.y < Math.Max(y, y + h);
    }

    public struct LayerMask
    {
        int mask;
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        /// <summary>
        /// Only the built-in layer names resolve. A project-defined layer name gives -1 here,
        /// whereas Unity finds it in the project's layer settings.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName);
        public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };
        public static implicit operator int(LayerMask mask) => mask.mask;
    }

    public struct Ray
    {
        internal Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        internal Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public static class Random
    {
        /// <summary>
        /// Starts from the fixed seed 0, so every run draws the same sequence unless Reseed is
        /// called, whereas Unity seeds its generator differently at each startup.
        /// </summary>
        static System.Random rng = new System.Random(0);
        internal static void Reseed(int seed) => rng = new System.Random(seed);
        static float Unit() => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
        public static float value => Unit();
        public static float Range(float min, float max) => min + (max - min) * Unit();
        public static int Range(int min, int max) => max > min ? (int)(min + rng.NextInt64((long)max - min)) : min;
        public static Vector2 insideUnitCircle
        {
            get { while (true) { var v = new Vector2(Unit() * 2f - 1f, Unit() * 2f - 1f); if (v.sqrMagnitude <= 1f) return v; } }
        }
        public static Vector3 insideUnitSphere
        {
            get { while (true) { var v = new Vector3(Unit() * 2f - 1f, Unit() * 2f - 1f, Unit() * 2f - 1f); if (v.sqrMagnitude <= 1f) return v; } }
        }
        public static Vector3 onUnitSphere
        {
            get { while (true) { var v = insideUnitSphere; if (v.sqrMagnitude > 1e-4f) return v.normalized; } }
        }
    }
}
