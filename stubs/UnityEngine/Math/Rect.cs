// Stand-in for UnityEngine's Rect (Unity is not on this machine): plain math.
namespace UnityEngine
{
    public struct Rect
    {
        float m_XMin;
        float m_YMin;
        float m_Width;
        float m_Height;

        public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

        internal float x { get { return m_XMin; } set { m_XMin = value; } }
        internal float y { get { return m_YMin; } set { m_YMin = value; } }
        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        internal Vector2 size { get { return new Vector2(m_Width, m_Height); } }
        internal float xMin { get { return m_XMin; } }
        internal float yMin { get { return m_YMin; } }
        internal float xMax { get { return m_Width + m_XMin; } }
        internal float yMax { get { return m_Height + m_YMin; } }
    }
}
