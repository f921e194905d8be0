// Stand-in for UnityEngine's Keyframe (Unity is not on this machine): plain math with Unity's semantics.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0F; outTangent = 0F; }
    }
}
