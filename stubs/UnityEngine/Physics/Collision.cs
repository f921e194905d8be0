// Stand-in for UnityEngine.Collision (Unity is not on this machine): what
// OnCollisionEnter / Stay / Exit receive from PhysicsWorld, seen from the receiving side.
namespace UnityEngine
{
    public class Collision
    {
        readonly Collider m_Collider;
        internal Collision(Collider other) { m_Collider = other; }
        internal Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        /// <summary>The other object: its rigidbody's when it has one, as in Unity.</summary>
        public GameObject gameObject { get { Rigidbody rb = rigidbody; return rb != null ? rb.gameObject : ReferenceEquals(m_Collider, null) ? null : m_Collider.gameObject; } }
        public Transform transform { get { return gameObject?.transform; } }
    }
}
