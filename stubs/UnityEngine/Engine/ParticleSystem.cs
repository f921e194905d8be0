// Stand-in for UnityEngine.ParticleSystem (Unity is not on this machine): it keeps its play state with game time — playing on activation when playOnAwake, a non-looping system stopping after its duration — and its main settings; no particles are drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        static readonly List<ParticleSystem> s_All = new List<ParticleSystem>();
        enum State { Stopped, Playing }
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

        public float duration { get { return m_Duration; } }
    }
}
