// Stand-in for UnityEngine's AnimationCurve (Unity is not on this machine): values at times, eased
// between neighbouring keys.
using System;

namespace UnityEngine
{
    // Keys sorted by time; Evaluate eases from one key's value to the next (smoothstep), and holds the
    // end keys' values outside their range.
    public class AnimationCurve
    {
        readonly Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public Keyframe[] keys { get { return (Keyframe[])m_Keys.Clone(); } }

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
            float t = (time - k0.time) / dt;
            float ease = t * t * (3F - 2F * t);
            return k0.value + (k1.value - k0.value) * ease;
        }
    }
}
