// Stand-in for Unity's Material, Shader, Texture, Texture2D, RenderTexture and Sprite members (Unity is not on this machine): materials keep their properties by name, textures keep real pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 }
    public enum FilterMode { Point }

    public partial class Shader
    {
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

        internal void SetColor(string name, Color value) { Props[name] = value; }
        internal Color GetColor(string name)
        {
            if (Props.TryGetValue(name, out object v)) return v is Vector4 w ? (Color)w : v is Color c ? c : Color.clear;
            return name == "_Color" ? Color.white : Color.clear;
        }
        public void SetVector(string name, Vector4 value) { Props[name] = value; }
        public void SetFloat(string name, float value) { Props[name] = value; }
        internal void SetTexture(string name, Texture value) { Props[name] = value; }
        internal Texture GetTexture(string name) { return Get<Texture>(name, null); }
    }

    public partial class Texture
    {
        public FilterMode filterMode { get; set; }
    }

    public partial class Texture2D
    {
        // Pixels row by row from the bottom left, as Unity keeps them; shared with an Instantiate
        // copy until one of them writes.
        Color[] m_Pixels;
        Texture2D m_PixelsOwner;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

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
            x = ((x % width) + width) % width; y = ((y % height) + height) % height;
            return y * width + x;
        }

        public Color GetPixel(int x, int y) { return width <= 0 || height <= 0 ? Color.clear : Pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color; }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        public void SetPixels(Color[] colors)
        {
            if (colors == null) throw new ArgumentNullException("colors");
            if (colors.Length < width * height) throw new ArgumentException("fewer colours than the texture has pixels");
            Array.Copy(colors, Pixels, width * height);
        }
        public void Apply() { }
        /// <summary>Reads the active render target (RenderTexture.active, else the screen): what the
        /// last camera drew there, its cleared colour, since the stand-in draws no meshes.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color c = RenderTexture.active != null ? RenderTexture.active.m_Color : Camera.ScreenColor;
            for (int j = 0; j < (int)source.height; j++) for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, c);
        }
    }

    public class RenderTexture : Texture
    {
        internal Color m_Color = Color.clear;
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public bool Create() { return true; }
        public void Release() { m_Color = Color.clear; }
    }

    public static class Graphics
    {
        /// <summary>Copies the source image into the destination (null: the screen).</summary>
        public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }
        /// <summary>Copies the source image into the destination (null: the screen) through the material.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            Color c = source is RenderTexture rt ? rt.m_Color : Color.clear;
            if (dest != null) dest.m_Color = c; else Camera.ScreenColor = c;
        }
    }

    public partial class Sprite
    {
        Texture2D m_Texture;
        Rect m_Rect;
        /// <summary>A blank sprite nobody ships gets a blank texture of its name, whole.</summary>
        void EnsureTexture()
        {
            if (m_Texture != null) return;
            m_Texture = new Texture2D { name = name };
            m_Rect = new Rect(0, 0, m_Texture.width, m_Texture.height);
        }
        internal Texture2D texture { get { EnsureTexture(); return m_Texture; } }
        internal Rect rect { get { EnsureTexture(); return m_Rect; } }
    }
}
