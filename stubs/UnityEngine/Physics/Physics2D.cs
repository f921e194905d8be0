// Stand-in for Unity's 2D physics (Unity is not on this machine): box colliders as rectangles in the
// x / y plane (the rotated box's extents), Rigidbody2D moved by its velocity, gravity and forces each
// fixed step without a solver; PhysicsWorld sends the 2D trigger and collision messages.
using System;

namespace UnityEngine
{
    internal enum ForceMode2D { Force }

    internal static class Physics2D
    {
        internal static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
    }

    public abstract class Collider2D : Component
    {
        static Collider2D() { PhysicsWorld.Register(); }
        internal bool enabled { get; set; } = true;
        internal bool isTrigger { get; set; }
        internal Vector2 offset { get; set; }
        internal Rigidbody2D attachedRigidbody { get { return gameObject != null ? gameObject.GetComponentInParent<Rigidbody2D>() : null; } }
        internal bool Live { get { return enabled && !m_Destroyed && gameObject != null && gameObject.IsLive; } }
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
            Shape box = Shape.Box(t.TransformPoint(offset), t.rotation, new Vector3(Math.Abs(h.x), Math.Abs(h.y), 0f));
            return box.Bounds;
        }
    }

    public class Rigidbody2D : Component
    {
        static Rigidbody2D() { PhysicsWorld.Register(); }
        Vector2 m_Accel, m_DeltaV;

        public Vector2 velocity { get; set; }
        internal float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        internal float mass { get; set; } = 1f;
        internal float drag { get; set; }
        internal bool isKinematic { get; set; }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        internal void AddForce(Vector2 force, ForceMode2D mode)
        {
            float m = mass > 0f ? mass : 1f;
            if (mode == ForceMode2D.Force) m_Accel += force / m; else m_DeltaV += force / m;
        }

        internal void Step(float dt)
        {
            Vector2 accel = m_Accel, dv = m_DeltaV;
            m_Accel = m_DeltaV = Vector2.zero;
            if (isKinematic || dt <= 0f) return;
            Vector2 v = (velocity + dv + (accel + Physics2D.gravity * gravityScale) * dt) * Mathf.Clamp01(1f - drag * dt);
            velocity = v;
            Transform t = transform;
            if (v != Vector2.zero) t.position += new Vector3(v.x, v.y, 0f) * dt;
            if (angularVelocity != 0f) t.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * t.rotation;
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider, Vector2 relativeVelocity)
        {
            this.collider = collider; this.otherCollider = otherCollider; this.relativeVelocity = relativeVelocity;
        }
        /// <summary>The other object's collider.</summary>
        internal Collider2D collider { get; }
        /// <summary>This object's collider.</summary>
        internal Collider2D otherCollider { get; }
        internal Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        /// <summary>The other object: its rigidbody's when it has one, as in Unity.</summary>
        public GameObject gameObject { get { Rigidbody2D rb = rigidbody; return rb != null ? rb.gameObject : ReferenceEquals(collider, null) ? null : collider.gameObject; } }
        public Transform transform { get { return gameObject?.transform; } }
        internal Vector2 relativeVelocity { get; }
    }
}
