// Stand-in for UnityEngine's Rect (Unity is not on this machine): a rectangle from its lower left
// corner and its size.
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { xMin = x; yMin = y; this.width = width; this.height = height; }

        internal float xMin { get; }
        internal float yMin { get; }
        public float width { get; }
        public float height { get; }

        internal float xMax { get { return xMin + width; } }
        internal float yMax { get { return yMin + height; } }
        internal Vector2 size { get { return new Vector2(width, height); } }
    }
}
