// Stand-in for UnityEngine's AnimationCurve (Unity is not on this machine): plain math with Unity's semantics.
using System;

namespace UnityEngine
{
    // Keys sorted by time; Evaluate is a cubic Hermite between neighbouring keys with their tangents
    // (flat tangents from Keyframe(time, value) as in Unity), clamped to the end keys outside the range.
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            Sort();
        }

        internal AnimationCurve() { m_Keys = new Keyframe[0]; }

        void Sort() { Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set { m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); Sort(); }
        }

        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0F;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0F) return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float t = (time - k0.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2F * t3 - 3F * t2 + 1F, h10 = t3 - 2F * t2 + t, h01 = -2F * t3 + 3F * t2, h11 = t3 - t2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
