// Stand-in for UnityEngine.Collision and ContactPoint (Unity is not on this machine): what
// OnCollisionEnter / Stay / Exit receive from PhysicsWorld, seen from the receiving side.
namespace UnityEngine
{
    internal struct ContactPoint
    {
        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider, float separation)
        {
            this.point = point; this.normal = normal; this.thisCollider = thisCollider; this.otherCollider = otherCollider; this.separation = separation;
        }
        internal Vector3 point { get; }
        /// <summary>Points from the other collider toward this one.</summary>
        internal Vector3 normal { get; }
        internal Collider thisCollider { get; }
        internal Collider otherCollider { get; }
        internal float separation { get; }
    }

    public class Collision
    {
        readonly Collider m_Collider;
        readonly ContactPoint[] m_Contacts;
        internal Collision(Collider other, Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            m_Collider = other; this.relativeVelocity = relativeVelocity; m_Contacts = contacts;
        }
        internal Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        /// <summary>The other object: its rigidbody's when it has one, as in Unity.</summary>
        public GameObject gameObject { get { Rigidbody rb = rigidbody; return rb != null ? rb.gameObject : ReferenceEquals(m_Collider, null) ? null : m_Collider.gameObject; } }
        public Transform transform { get { return gameObject?.transform; } }
        internal Vector3 relativeVelocity { get; }
    }
}
