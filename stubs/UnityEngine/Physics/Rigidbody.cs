// Stand-in for UnityEngine.Rigidbody (Unity is not on this machine): no solver; each fixed step it
// applies the forces, gravity and drag to its velocity and moves its transform by it (kinematic
// bodies only follow MovePosition / MoveRotation).
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, Acceleration }
    [Flags]
    internal enum RigidbodyConstraints
    {
        FreezePositionX = 1, FreezePositionY = 2, FreezePositionZ = 4, FreezeRotationX = 8, FreezeRotationY = 16, FreezeRotationZ = 32
    }

    public class Rigidbody : Component
    {
        static Rigidbody() { PhysicsWorld.Register(); }

        Vector3 m_Velocity, m_AngularVelocity;
        Vector3 m_Accel, m_DeltaV, m_AngAccel, m_DeltaW;      // pending until the next step
        bool m_HasMovePosition, m_HasMoveRotation, m_Sleeping;
        Vector3 m_MovePosition;
        Quaternion m_MoveRotation;

        internal Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; m_Sleeping = false; } }
        internal float mass { get; set; } = 1f;
        internal float drag { get; set; }
        internal float angularDrag { get; set; } = 0.05f;
        internal float maxAngularVelocity { get; set; } = 7f;
        internal bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        internal bool detectCollisions { get; set; } = true;
        internal RigidbodyConstraints constraints { get; set; }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: m_Accel += force / m; break;
                case ForceMode.Acceleration: m_Accel += force; break;
                case ForceMode.Impulse: m_DeltaV += force / m; break;
                default: m_DeltaV += force; break;
            }
            m_Sleeping = false;
        }
        public void MovePosition(Vector3 position) { m_MovePosition = position; m_HasMovePosition = true; }

        /// <summary>One physics step of dt seconds.</summary>
        internal void Step(float dt)
        {
            Transform t = transform;
            if (m_HasMovePosition) { t.position = m_MovePosition; m_HasMovePosition = false; }
            if (m_HasMoveRotation) { t.rotation = m_MoveRotation; m_HasMoveRotation = false; }
            Vector3 accel = m_Accel, dv = m_DeltaV, angAccel = m_AngAccel, dw = m_DeltaW;
            m_Accel = m_DeltaV = m_AngAccel = m_DeltaW = Vector3.zero;
            if (isKinematic || m_Sleeping || dt <= 0f) return;
            Vector3 v = m_Velocity + dv + accel * dt;
            if (useGravity) v += Physics.gravity * dt;
            v *= Mathf.Clamp01(1f - drag * dt);
            Vector3 w = (m_AngularVelocity + dw + angAccel * dt) * Mathf.Clamp01(1f - angularDrag * dt);
            RigidbodyConstraints c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            m_Velocity = v; m_AngularVelocity = w;
            if (v != Vector3.zero) t.position += v * dt;
            float angle = w.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f) t.rotation = Quaternion.AngleAxis(angle, w.normalized) * t.rotation;
        }
    }
}
