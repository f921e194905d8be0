// Stand-in for UnityEngine.Physics queries (Unity is not on this machine): rays against the live
// colliders' shapes, with layer masks; also RaycastHit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Rays hit every layer the mask names (all by default) and triggers too.</summary>
    public static class Physics
    {
        internal const int AllLayers = ~0;
        public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);
        /// <summary>For each layer, the layers its colliders do not meet (a bit each).</summary>
        static readonly int[] s_Ignored = new int[32];
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            s_Ignored[layer1] |= 1 << layer2;
            s_Ignored[layer2] |= 1 << layer1;
        }
        internal static bool Ignores(int layer1, int layer2) { return (s_Ignored[layer1] & 1 << layer2) != 0; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = AllLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit h in Cast(origin, direction, maxDistance, layerMask, true, null))
                if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
            return found;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = AllLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        /// <summary>Every collider the ray enters, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = AllLayers)
        {
            return Cast(origin, direction, maxDistance, layerMask, true, null).OrderBy(h => h.distance).ToArray();
        }

        /// <summary>The hits of a ray on the live colliders that pass the mask, the trigger choice and the skip test.</summary>
        internal static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, bool hitTriggers, Func<Collider, bool> skip)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return hits;
            Vector3 dir = direction.normalized;
            foreach (Collider c in PhysicsWorld.LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !hitTriggers && c.isTrigger || skip != null && skip(c)) continue;
                if (c.WorldShape().Raycast(origin, dir, out float d, out Vector3 n) && d <= maxDistance)
                    hits.Add(new RaycastHit(c, origin + dir * d, n, d));
            }
            return hits;
        }
    }

    public struct RaycastHit
    {
        Collider m_Collider;
        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            m_Collider = collider; this.point = point; this.normal = normal; this.distance = distance;
        }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        /// <summary>The transform of the rigidbody hit, or else of the collider (as in Unity).</summary>
        public Transform transform
        {
            get
            {
                if (m_Collider == null) return null;
                Rigidbody rb = m_Collider.attachedRigidbody;
                return rb != null ? rb.transform : m_Collider.transform;
            }
        }
    }
}
