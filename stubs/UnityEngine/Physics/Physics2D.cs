// Stand-in for Unity's 2D physics (Unity is not on this machine): box colliders as rectangles in the
// x / y plane (the rotated box's extents), Rigidbody2D moved by its velocity, gravity and forces each
// fixed step without a solver; PhysicsWorld sends the 2D collision messages.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Component
    {
        static Collider2D() { PhysicsWorld.Register(); }
        internal Rigidbody2D attachedRigidbody { get { return gameObject != null ? gameObject.GetComponentInParent<Rigidbody2D>() : null; } }
        internal bool Live { get { return !m_Destroyed && gameObject != null && gameObject.IsLive; } }
        internal abstract Bounds WorldBounds();
        internal static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Bounds WorldBounds()
        {
            Transform t = transform;
            Vector3 h = Vector3.Scale(new Vector3(size.x, size.y, 0f), t.lossyScale) * 0.5f;
            return Shape.Box(t.position, t.rotation, new Vector3(Math.Abs(h.x), Math.Abs(h.y), 0f)).Bounds;
        }
    }

    public class Rigidbody2D : Component
    {
        static Rigidbody2D() { PhysicsWorld.Register(); }
        static readonly Vector2 Gravity = new Vector2(0f, -9.81f);
        Vector2 m_Accel;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;

        /// <summary>A force on a body of mass 1, applied over the next step.</summary>
        public void AddForce(Vector2 force) { m_Accel += force; }

        internal void Step(float dt)
        {
            Vector2 accel = m_Accel;
            m_Accel = Vector2.zero;
            if (dt <= 0f) return;
            Vector2 v = velocity + (accel + Gravity * gravityScale) * dt;
            velocity = v;
            Transform t = transform;
            if (v != Vector2.zero) t.position += new Vector3(v.x, v.y, 0f) * dt;
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider) { this.collider = collider; }
        /// <summary>The other object's collider.</summary>
        internal Collider2D collider { get; }
        internal Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        /// <summary>The other object: its rigidbody's when it has one, as in Unity.</summary>
        public GameObject gameObject { get { Rigidbody2D rb = rigidbody; return rb != null ? rb.gameObject : ReferenceEquals(collider, null) ? null : collider.gameObject; } }
        public Transform transform { get { return gameObject?.transform; } }
    }
}
