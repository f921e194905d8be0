// Stand-in for Unity's legacy Animation (Unity is not on this machine): named AnimationStates whose
// time runs with the frame after Update; a state stops at its end (every state is 1 s long: no clip
// data exists). On a blank object (one nobody ships) a state asked for by name is made up.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueueMode { PlayNow }

    public class AnimationState
    {
        internal AnimationState(string name) { this.name = name; }
        public string name { get; set; }
        internal bool enabled { get; set; }
        internal float time { get; set; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        const float StateLength = 1f;
        static readonly HashSet<Animation> s_Running = new HashSet<Animation>();
        static Animation()
        {
            PlayerLoop.AfterUpdate += Tick;
            PlayerLoop.OnReset += s_Running.Clear;
        }
        readonly List<AnimationState> m_States = new List<AnimationState>();
        AnimationState m_Last;

        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

        /// <summary>The state of that name; a blank object makes one up.</summary>
        AnimationState State(string name)
        {
            AnimationState s = m_States.FirstOrDefault(x => x.name == name);
            if (s != null || string.IsNullOrEmpty(name) || gameObject == null || !gameObject.m_Blank) return s;
            s = new AnimationState(name);
            m_States.Add(s);
            return s;
        }

        /// <summary>Stops the others; a state already playing is not rewound (as in Unity).</summary>
        public bool Play(string animation)
        {
            AnimationState s = State(animation);
            if (s == null)
            {
                Debug.LogWarning("Animation.Play: no state " + animation + " on " + name);
                return false;
            }
            foreach (AnimationState o in m_States)
                if (o != s && o.enabled) { o.enabled = false; o.time = 0f; }
            if (!s.enabled) { s.enabled = true; s.time = 0f; }
            m_Last = s;
            return true;
        }
        /// <summary>PlayNow starts the state from its beginning at once.</summary>
        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            AnimationState s = State(animation);
            if (s == null) return null;
            s.enabled = false;
            Play(animation);
            return s;
        }

        void OnEnable() { s_Running.Add(this); }
        void OnDisable() { s_Running.Remove(this); }
        static void Tick()
        {
            foreach (Animation a in s_Running.ToArray()) if (!a.m_Destroyed && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
        }
        void Advance(float dt)
        {
            foreach (AnimationState s in m_States)
            {
                if (!s.enabled) continue;
                s.time += dt;
                if (s.time >= StateLength) { s.enabled = false; s.time = 0f; }
            }
        }

        internal override string Describe() { return m_Last != null && m_Last.enabled ? "anim=" + m_Last.name : null; }
    }
}
