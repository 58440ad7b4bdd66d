// Stand-in for Unity's renderers, materials, shaders, meshes, sprites and textures (engine is not available here): nothing is drawn, the values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        internal bool supported = true;
        public bool isSupported => supported;
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Any non-empty name yields a shader here; it is created on first request and then
            // kept per name. Unity's Shader.Find returns null for a shader it cannot find.
            if (!found.TryGetValue(name, out var s) || !s) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        internal Shader shader;
        internal Texture mainTexture;
        internal Material() { }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        bool on = true;
        Material mat;
        public bool enabled { get => on; set => on = value; }
        public int lightmapIndex { get; set; } = -1;
        /// <summary>
        /// The getter returns the assigned material itself, so a change to it reaches every
        /// renderer that shares it. Unity's Renderer.material duplicates the shared material on
        /// first access.
        /// </summary>
        public Material material { get => mat; set => mat = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public sealed class Mesh : Object
    {
        Vector2[] uvs = new Vector2[0];
        public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get => m ? m : (m = new Mesh { name = gameObject.name }); set => m = value; }
        internal override void EngineCloned(Func<object, object> remap) { if (m) m = new Mesh { name = m.name, uv = m.uv }; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Color32[] pixels;
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        Color32[] Pixels
        {
            get
            {
                int n = Math.Max(0, width * height);
                if (pixels == null || pixels.Length != n) pixels = new Color32[n];
                return pixels;
            }
        }

        public Color32[] GetPixels32() => (Color32[])Pixels.Clone();

        public void SetPixels32(Color32[] colors)
        {
            var p = Pixels;
            if (colors == null || colors.Length < p.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, p, p.Length);
        }
    }

    public sealed class Sprite : Object
    {
        Texture2D tex;
        internal Rect rect;
        internal Vector2 pivot;
        public Texture2D texture => tex ? tex : (tex = new Texture2D(Math.Max(1, (int)rect.width), Math.Max(1, (int)rect.height)) { name = name });
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { tex = texture, rect = rect, pivot = pivot, name = texture ? texture.name : "" };
    }
}
