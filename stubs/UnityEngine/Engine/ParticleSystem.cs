// Stand-in for UnityEngine.ParticleSystem (Unity is not on this machine): it keeps its play state with game time — playing on activation when playOnAwake, a non-looping system stopping after its duration — and its main settings; no particles are drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        static readonly List<ParticleSystem> s_All = new List<ParticleSystem>();
        enum State { Stopped, Playing, Paused }
        // The run of this very component; an Instantiate copy starts its own (the copier leaves it).
        sealed class Run { public State State; public float Time, LastTick = -1f; public bool WasLive; }
        readonly Run m_Run = new Run();
        float m_Duration = 5f, m_SimulationSpeed = 1f;
        bool m_Loop = true, m_PlayOnAwake = true;

        static ParticleSystem()
        {
            PlayerLoop.AfterUpdate += () => { s_All.RemoveAll(p => p.m_Destroyed); foreach (ParticleSystem p in s_All.ToArray()) p.Tick(); };
            PlayerLoop.OnReset += () => s_All.Clear();
        }
        internal ParticleSystem() { s_All.Add(this); }

        /// <summary>Follows the object's activation (playOnAwake) and the time the system has run.</summary>
        void Tick()
        {
            if (m_Destroyed || gameObject == null) return;
            bool live = gameObject.IsLive;
            if (live && !m_Run.WasLive && m_PlayOnAwake) { m_Run.State = State.Playing; m_Run.Time = 0f; m_Run.LastTick = Time.time; }
            if (!live && m_Run.WasLive) { m_Run.State = State.Stopped; m_Run.Time = 0f; }
            m_Run.WasLive = live;
            if (m_Run.State == State.Playing)
            {
                if (m_Run.LastTick >= 0f) m_Run.Time += Mathf.Max(0f, Time.time - m_Run.LastTick) * m_SimulationSpeed;
                if (!m_Loop && m_Run.Time >= m_Duration) { m_Run.State = State.Stopped; m_Run.Time = 0f; }
            }
            m_Run.LastTick = Time.time;
        }
        IEnumerable<ParticleSystem> Tree(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }

        public bool isPlaying { get { Tick(); return m_Run.State == State.Playing; } }
        public bool isPaused { get { Tick(); return m_Run.State == State.Paused; } }
        public bool isStopped { get { Tick(); return m_Run.State == State.Stopped; } }
        /// <summary>Seconds into the current cycle.</summary>
        public float time
        {
            get { Tick(); return m_Loop ? m_Run.Time % m_Duration : Mathf.Min(m_Run.Time, m_Duration); }
            set { Tick(); m_Run.Time = Mathf.Max(0f, value); }
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { p.Tick(); if (p.m_Run.State != State.Paused) p.m_Run.Time = 0f; p.m_Run.State = State.Playing; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { p.Tick(); p.m_Run.State = State.Stopped; p.m_Run.Time = 0f; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { p.Tick(); if (p.m_Run.State == State.Playing) p.m_Run.State = State.Paused; } }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in Tree(withChildren)) { p.Tick(); p.m_Run.Time = (restart ? 0f : p.m_Run.Time) + t; p.m_Run.State = State.Paused; }
        }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) if (!p.isStopped) return true; return false; }

        public float duration { get { return m_Duration; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem m_Owner;
            internal MainModule(ParticleSystem owner) { m_Owner = owner; }
            public float duration { get { return m_Owner.m_Duration; } set { m_Owner.m_Duration = Mathf.Max(0.05f, value); } }
            public bool loop { get { return m_Owner.m_Loop; } set { m_Owner.m_Loop = value; } }
            public bool playOnAwake { get { return m_Owner.m_PlayOnAwake; } set { m_Owner.m_PlayOnAwake = value; } }
            public float simulationSpeed { get { return m_Owner.m_SimulationSpeed; } set { m_Owner.m_SimulationSpeed = value; } }
        }
    }
}
