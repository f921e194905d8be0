// Stand-in for UnityEngine's Ray (Unity is not on this machine): where a ray starts and which way it
// goes, as Physics.Raycast reads them (it makes the direction unit length itself).
namespace UnityEngine
{
    public struct Ray
    {
        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }

        internal Vector3 origin { get; }
        internal Vector3 direction { get; }
    }
}
