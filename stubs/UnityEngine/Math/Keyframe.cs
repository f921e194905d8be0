// Stand-in for UnityEngine's Keyframe (Unity is not on this machine): a value at a time on an AnimationCurve.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }
}
