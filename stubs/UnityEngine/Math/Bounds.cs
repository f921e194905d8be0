// Stand-in for UnityEngine's Bounds (Unity is not on this machine): an axis-aligned box kept as its
// lowest and highest corners, for the physics stand-in's broad phase and ClosestPointOnBounds.
namespace UnityEngine
{
    public struct Bounds
    {
        internal Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }

        internal Vector3 min { get; }
        internal Vector3 max { get; }

        /// <summary>Whether the boxes share a point: the box where they overlap is not empty.</summary>
        internal bool Intersects(Bounds other)
        {
            Vector3 lo = Vector3.Max(min, other.min), hi = Vector3.Min(max, other.max);
            return lo.x <= hi.x && lo.y <= hi.y && lo.z <= hi.z;
        }

        internal Vector3 ClosestPoint(Vector3 point) { return Vector3.Min(Vector3.Max(point, min), max); }
    }
}
