// Stand-in for UnityEngine.Rigidbody (Unity is not on this machine): no solver; an impulse changes
// its velocity, and each fixed step it adds gravity to the velocity and moves its transform by it
// (kinematic bodies only follow MovePosition).
namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        static Rigidbody() { PhysicsWorld.Register(); }

        Vector3 m_Velocity;
        bool m_HasMovePosition;
        Vector3 m_MovePosition;

        internal bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        /// <summary>The one mode the game uses: an impulse on a body of mass 1 adds to its velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode) { m_Velocity += force; }
        public void MovePosition(Vector3 position) { m_MovePosition = position; m_HasMovePosition = true; }

        /// <summary>One physics step of dt seconds.</summary>
        internal void Step(float dt)
        {
            Transform t = transform;
            if (m_HasMovePosition) { t.position = m_MovePosition; m_HasMovePosition = false; }
            if (isKinematic || dt <= 0f) return;
            if (useGravity) m_Velocity += Physics.gravity * dt;
            if (m_Velocity != Vector3.zero) t.position += m_Velocity * dt;
        }
    }
}
