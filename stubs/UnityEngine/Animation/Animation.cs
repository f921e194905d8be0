// Stand-in for Unity's legacy Animation (Unity is not on this machine): named AnimationStates over
// AnimationClips (1 s long unless set) whose time runs with the frame after Update; a Once / Default
// state stops at its end and a queued one follows. No clip data exists: on a blank object (one nobody
// ships) a state asked for by name is made up as a 1 s clip of that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal enum WrapMode { Default, Once }
    public enum QueueMode { CompleteOthers, PlayNow }
    public enum PlayMode { StopSameLayer, StopAll }

    internal class AnimationClip : Object
    {
        public float length { get; internal set; } = 1f;
        internal WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
        public string name { get; set; }
        internal AnimationClip clip { get; }
        internal bool enabled { get; set; }
        internal float speed { get; set; } = 1f;
        internal float time { get; set; }
        internal int layer { get; set; }
        internal WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        static readonly HashSet<Animation> s_Running = new HashSet<Animation>();
        static Animation()
        {
            PlayerLoop.AfterUpdate += Tick;
            PlayerLoop.OnReset += s_Running.Clear;
        }
        readonly List<AnimationState> m_States = new List<AnimationState>();
        readonly List<AnimationState> m_Queue = new List<AnimationState>();
        AnimationState m_Last;

        internal AnimationClip clip { get; set; }
        internal bool playAutomatically { get; set; } = true;
        internal WrapMode wrapMode { get; set; }
        internal bool isPlaying { get { return m_States.Any(s => s.enabled); } }
        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

        /// <summary>The state of that name (the default clip gets one when first asked); a blank object makes one up.</summary>
        AnimationState State(string name)
        {
            AnimationState s = m_States.FirstOrDefault(x => x.name == name);
            if (s != null || string.IsNullOrEmpty(name)) return s;
            if (clip != null && clip.name == name) { AddClip(clip, name); return m_States[m_States.Count - 1]; }
            if (gameObject == null || !gameObject.m_Blank) return null;
            AddClip(new AnimationClip { name = name }, name);
            return m_States[m_States.Count - 1];
        }
        internal void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(clip, newName));
        }

        internal bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        /// <summary>Stops the others; a state already playing is not rewound (as in Unity).</summary>
        internal bool Play(string animation, PlayMode mode)
        {
            AnimationState s = State(animation);
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState o in m_States)
                if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
            if (!s.enabled) { s.enabled = true; s.time = 0f; }
            m_Last = s;
            return true;
        }
        /// <summary>PlayNow starts the state from its beginning at once; CompleteOthers waits until nothing plays.</summary>
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState s = State(animation);
            if (s == null) return null;
            if (queue == QueueMode.PlayNow || !isPlaying) { s.enabled = false; Play(animation, mode); }
            else m_Queue.Add(s);
            return s;
        }

        void OnEnable()
        {
            s_Running.Add(this);
            if (playAutomatically && clip != null) Play();
        }
        void OnDisable() { s_Running.Remove(this); }
        static void Tick()
        {
            foreach (Animation a in s_Running.ToArray()) if (!a.m_Destroyed && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
        }
        void Advance(float dt)
        {
            foreach (AnimationState s in m_States.ToArray())
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
                if ((w == WrapMode.Default || w == WrapMode.Once) && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) { s.enabled = false; s.time = 0f; }
            }
            if (!isPlaying && m_Queue.Count > 0)
            {
                AnimationState next = m_Queue[0];
                m_Queue.RemoveAt(0);
                next.enabled = false;
                Play(next.name);
            }
        }

        internal override string Describe() { return m_Last != null && m_Last.enabled ? "anim=" + m_Last.name : null; }
    }
}
