// Stand-in for Unity's asset types (Unity is not on this machine). Nobody ships the game's art, so
// these are blank placeholders named after their path; other stand-in files add members (partial).
namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }
    public partial class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
    }
    public partial class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public partial class Sprite : Object { }
    public partial class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public partial class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        internal Material(Material source) { if (source != null) { shader = source.shader; name = source.name; CopyPropertiesFrom(source); } }
        internal Shader shader { get; set; }
    }
    public partial class AudioClip : Object { }
}
