// Stand-in for Unity's 3D colliders (Unity is not on this machine): boxes and spheres (and the capsule of a CharacterController) in
// world space (scaled and rotated by their transform) that rays, overlap queries and the contact step
// of PhysicsWorld test against.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        static Collider() { PhysicsWorld.Register(); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal Rigidbody attachedRigidbody { get { return gameObject != null ? gameObject.GetComponentInParent<Rigidbody>() : null; } }
        /// <summary>Enabled, not destroyed and on an active scene object: what physics sees.</summary>
        internal bool Live { get { return enabled && !m_Destroyed && gameObject != null && gameObject.IsLive; } }
        internal abstract Shape WorldShape();

        internal Bounds bounds { get { return enabled && gameObject != null && gameObject.activeInHierarchy ? WorldShape().Bounds : new Bounds(); } }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

        internal static float MaxAbs(float a, float b) { return Math.Max(Math.Abs(a), Math.Abs(b)); }
        internal Shape CapsuleShape(Vector3 center, float radius, float height, int direction)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            int dir = direction < 0 || direction > 2 ? 1 : direction;
            float along = Math.Abs(s[dir]);
            float r = radius * MaxAbs(s[(dir + 1) % 3], s[(dir + 2) % 3]);
            float half = Math.Max(0f, height * along * 0.5f - r);
            Vector3 axis = dir == 0 ? Vector3.right : dir == 1 ? Vector3.up : Vector3.forward;
            Vector3 c = t.TransformPoint(center), u = t.rotation * axis * half;
            return Shape.Capsule(c - u, c + u, r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        internal override Shape WorldShape()
        {
            Transform t = transform;
            Vector3 h = Vector3.Scale(size, t.lossyScale) * 0.5f;
            return Shape.Box(t.TransformPoint(center), t.rotation, new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override Shape WorldShape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale, c = t.position;
            return Shape.Capsule(c, c, radius * Math.Max(Math.Abs(s.x), MaxAbs(s.y, s.z)));
        }
    }
}
