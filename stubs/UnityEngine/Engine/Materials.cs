// Stand-in for Unity's Material, Shader, Texture, Texture2D, RenderTexture and Sprite members (Unity is not on this machine): materials keep their properties by name, textures keep real pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public partial class Shader
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }
        internal static string NameOf(int id) { foreach (var kv in s_Ids) if (kv.Value == id) return kv.Key; return "#" + id; }
    }

    public partial class Material
    {
        // Properties by name. Instantiate copies a material member by member, so a copy that still
        // shares its source's table takes its own before it reads or writes.
        Dictionary<string, object> m_Props;
        Material m_PropsOwner;
        internal Material() { }

        Dictionary<string, object> Props
        {
            get
            {
                if (m_Props == null) m_Props = new Dictionary<string, object>();
                else if (!ReferenceEquals(m_PropsOwner, this)) m_Props = new Dictionary<string, object>(m_Props);
                m_PropsOwner = this;
                return m_Props;
            }
        }
        /// <summary>Copies the source's properties (what new Material(source) and Renderer.material do).</summary>
        internal void CopyPropertiesFrom(Material source)
        {
            if (source == null || ReferenceEquals(source, this)) return;
            m_Props = new Dictionary<string, object>(source.Props);
            m_PropsOwner = this;
        }
        T Get<T>(string name, T fallback) { return Props.TryGetValue(name, out object v) && v is T t ? t : fallback; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public int renderQueue { get; set; } = 2000;
        public bool HasProperty(string name) { return Props.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
        public bool HasProperty(int nameID) { return HasProperty(Shader.NameOf(nameID)); }

        public void SetColor(string name, Color value) { Props[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Shader.NameOf(nameID), value); }
        public Color GetColor(string name)
        {
            if (Props.TryGetValue(name, out object v)) return v is Vector4 w ? (Color)w : v is Color c ? c : Color.clear;
            return name == "_Color" ? Color.white : Color.clear;
        }
        public Color GetColor(int nameID) { return GetColor(Shader.NameOf(nameID)); }
        public void SetVector(string name, Vector4 value) { Props[name] = value; }
        public void SetVector(int nameID, Vector4 value) { SetVector(Shader.NameOf(nameID), value); }
        public Vector4 GetVector(string name) { return Props.TryGetValue(name, out object v) ? v is Color c ? (Vector4)c : v is Vector4 w ? w : Vector4.zero : Vector4.zero; }
        public Vector4 GetVector(int nameID) { return GetVector(Shader.NameOf(nameID)); }
        public void SetFloat(string name, float value) { Props[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOf(nameID), value); }
        public float GetFloat(string name) { return Props.TryGetValue(name, out object v) ? v is float f ? f : v is int i ? i : 0f : 0f; }
        public float GetFloat(int nameID) { return GetFloat(Shader.NameOf(nameID)); }
        public void SetInt(string name, int value) { Props[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetTexture(string name, Texture value) { Props[name] = value; }
        public void SetTexture(int nameID, Texture value) { SetTexture(Shader.NameOf(nameID), value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public Texture GetTexture(int nameID) { return GetTexture(Shader.NameOf(nameID)); }
    }

    public partial class Texture
    {
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public partial class Texture2D
    {
        // Pixels row by row from the bottom left, as Unity keeps them; shared with an Instantiate
        // copy until one of them writes.
        Color[] m_Pixels;
        Texture2D m_PixelsOwner;
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }

        Color[] Pixels
        {
            get
            {
                int n = Math.Max(0, width * height);
                if (m_Pixels == null || m_Pixels.Length != n) { var p = new Color[n]; if (m_Pixels != null) Array.Copy(m_Pixels, p, Math.Min(n, m_Pixels.Length)); m_Pixels = p; }
                else if (!ReferenceEquals(m_PixelsOwner, this)) m_Pixels = (Color[])m_Pixels.Clone();
                m_PixelsOwner = this;
                return m_Pixels;
            }
        }
        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Clamp) { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); }
            else { x = ((x % width) + width) % width; y = ((y % height) + height) % height; }
            return y * width + x;
        }

        public Color GetPixel(int x, int y) { return width <= 0 || height <= 0 ? Color.clear : Pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color; }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors == null) throw new ArgumentNullException("colors");
            if (colors.Length < width * height) throw new ArgumentException("SetPixels called with invalid number of pixels in the array");
            Array.Copy(colors, Pixels, width * height);
        }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null) throw new ArgumentNullException("colors");
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("SetPixels called with invalid number of pixels in the array");
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        /// <summary>Reads the active render target (RenderTexture.active, else the screen): what the
        /// last camera drew there, its cleared colour, since the stand-in draws no meshes.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color c = RenderTexture.active != null ? RenderTexture.active.m_Color : Camera.ScreenColor;
            for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, c);
        }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }
    }

    public class RenderTexture : Texture
    {
        internal Color m_Color = Color.clear;
        bool m_Created;
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        internal RenderTexture() { }
        public bool Create() { m_Created = true; return true; }
        public bool IsCreated() { return m_Created; }
        public void Release() { m_Created = false; m_Color = Color.clear; }
    }

    public static class Graphics
    {
        /// <summary>Copies the source image into the destination (null: the screen) through the material.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            Color c = source is RenderTexture rt ? rt.m_Color : Color.clear;
            if (dest != null) dest.m_Color = c; else Camera.ScreenColor = c;
        }
        public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }
    }

    public partial class Sprite
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;
        float m_PixelsPerUnit = 100f;
        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), m_PixelsPerUnit = pixelsPerUnit };
        }
        /// <summary>A blank sprite nobody ships gets a blank texture of its name, whole.</summary>
        void EnsureTexture()
        {
            if (m_Texture != null) return;
            m_Texture = new Texture2D { name = name };
            m_Rect = new Rect(0, 0, m_Texture.width, m_Texture.height);
            m_Pivot = m_Rect.size * 0.5f;
        }
        public Texture2D texture { get { EnsureTexture(); return m_Texture; } }
        public Rect rect { get { EnsureTexture(); return m_Rect; } }
        public Rect textureRect { get { return rect; } }
        /// <summary>The pivot in pixels from the rect's bottom left.</summary>
        public Vector2 pivot { get { EnsureTexture(); return m_Pivot; } }
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
        public Vector4 border { get { return Vector4.zero; } }
        public Bounds bounds
        {
            get
            {
                Rect r = rect;
                Vector2 size = r.size / m_PixelsPerUnit, centre = (r.size * 0.5f - m_Pivot) / m_PixelsPerUnit;
                return new Bounds(new Vector3(centre.x, centre.y, 0f), new Vector3(size.x, size.y, 0f));
            }
        }
    }
}
