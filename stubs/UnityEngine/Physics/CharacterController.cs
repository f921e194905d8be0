// Stand-in for UnityEngine.CharacterController (Unity is not on this machine): a capsule collider
// whose Move shifts the transform without a solver: it is not blocked sideways, but a move down
// lands on the top of the solid collider under it (within StepOffset). Colliders of its own
// hierarchy don't count as ground.
using System;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>How far a move down may step up onto ground, and the margin of the ground test.</summary>
        const float StepOffset = 0.3f, SkinWidth = 0.08f;
        public Vector3 velocity { get; private set; }

        internal override Shape WorldShape() { return CapsuleShape(center, radius, height, 1); }

        public void Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Move: " + name + " is not active");
                return;
            }
            Transform t = transform;
            Vector3 before = t.position;
            Shape shape = WorldShape().Moved(motion);
            if (motion.y <= 0f)
            {
                float foot = Math.Min(shape.A.y, shape.B.y) - shape.Radius;
                float top = Math.Max(foot - motion.y, foot + StepOffset) + SkinWidth;
                float r = shape.Radius * 0.7f, groundY = float.NegativeInfinity;
                Vector3 mid = shape.Mid;
                foreach (Vector3 off in new[] { Vector3.zero, new Vector3(r, 0, 0), new Vector3(-r, 0, 0), new Vector3(0, 0, r), new Vector3(0, 0, -r) })
                {
                    var origin = new Vector3(mid.x + off.x, top, mid.z + off.z);
                    foreach (RaycastHit h in Physics.Cast(origin, Vector3.down, top - foot + SkinWidth, Physics.AllLayers, false, IsOwn))
                        groundY = Math.Max(groundY, h.point.y);
                }
                if (groundY > foot) motion.y += groundY - foot;
            }
            t.position = before + motion;
            velocity = Time.deltaTime > 0f ? (t.position - before) / Time.deltaTime : Vector3.zero;
        }

        bool IsOwn(Collider c) { return c == this || c.transform.IsChildOf(transform); }
    }
}
