// Stand-in for UnityEngine.CharacterController (Unity is not on this machine): a capsule collider
// whose Move shifts the transform without a solver: it is not blocked sideways, but a move down
// lands on the top of the solid collider under it (within stepOffset), which makes it grounded and
// reports Below; a foot sunk deeper inside a solid collider is grounded too, where it is. Colliders
// of its own hierarchy don't count as ground.
using System;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None, Below }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal float stepOffset { get; set; } = 0.3f;
        internal float skinWidth { get; set; } = 0.08f;
        internal bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal CollisionFlags collisionFlags { get; private set; }

        internal override Shape WorldShape() { return CapsuleShape(center, radius, height, 1); }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            Transform t = transform;
            Vector3 before = t.position;
            Shape shape = WorldShape().Moved(motion);
            CollisionFlags flags = CollisionFlags.None;
            bool grounded = false;
            if (motion.y <= 0f)
            {
                float foot = Math.Min(shape.A.y, shape.B.y) - shape.Radius;
                float top = Math.Max(foot - motion.y, foot + stepOffset) + skinWidth;
                float r = shape.Radius * 0.7f, groundY = float.NegativeInfinity;
                Vector3 mid = shape.Mid;
                foreach (Vector3 off in new[] { Vector3.zero, new Vector3(r, 0, 0), new Vector3(-r, 0, 0), new Vector3(0, 0, r), new Vector3(0, 0, -r) })
                {
                    var origin = new Vector3(mid.x + off.x, top, mid.z + off.z);
                    foreach (RaycastHit h in Physics.Cast(origin, Vector3.down, top - foot + skinWidth, Physics.AllLayers, QueryTriggerInteraction.Ignore, IsOwn))
                        groundY = Math.Max(groundY, h.point.y);
                }
                if (float.IsNegativeInfinity(groundY))
                {
                    var footPoint = new Vector3(mid.x, foot, mid.z);
                    foreach (Collider c in PhysicsWorld.LiveColliders())
                        if (!c.isTrigger && !IsOwn(c) && c.WorldShape().Contains(footPoint)) { grounded = true; flags |= CollisionFlags.Below; break; }
                }
                else
                {
                    grounded = true;
                    flags |= CollisionFlags.Below;
                    if (groundY > foot) { motion.y += groundY - foot; shape = shape.Moved(new Vector3(0f, groundY - foot, 0f)); }
                }
            }
            t.position = before + motion;
            isGrounded = grounded;
            collisionFlags = flags;
            velocity = Time.deltaTime > 0f ? (t.position - before) / Time.deltaTime : Vector3.zero;
            return flags;
        }

        bool IsOwn(Collider c) { return c == this || c.transform.IsChildOf(transform); }
    }
}
