// Stand-in for UnityEngine.Animator (Unity is not on this machine). No controller asset exists, so the
// current state is the one Play / CrossFade last set, and a trigger also enters a state (a plain
// stand-in rule) so code that reads the state back sees it: SetTrigger("XTrigger") enters state "X"
// (the games name a trigger after its state plus "Trigger"), any other SetTrigger("X") enters "X".
// The names of the parameters set are kept.
// The state's time runs with the frame (after Update, times speed); every state is 1 s long. Enabling
// the animator again starts it afresh (entry state "", no parameters).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        readonly string m_State;
        internal AnimatorStateInfo(string state, float normalizedTime) { m_State = state; this.normalizedTime = normalizedTime; }
        /// <summary>Time in the state over its length: keeps growing past 1.</summary>
        public float normalizedTime { get; }
        public float length { get { return Animator.StateLength; } }
        public float speed { get { return 1f; } }
        public bool IsName(string name) { return name == m_State; }
    }

    public class Animator : Behaviour
    {
        internal const float StateLength = 1f;
        static readonly HashSet<Animator> s_Running = new HashSet<Animator>();
        static Animator()
        {
            PlayerLoop.AfterUpdate += Tick;
            PlayerLoop.OnReset += s_Running.Clear;
        }

        string m_State = "";
        float m_Time;
        readonly List<string> m_Params = new List<string>();
        bool m_Stopped, m_WasDisabled;

        public float speed { get; set; } = 1f;
        /// <summary>The parameters set so far (no controller declares any).</summary>
        public AnimatorControllerParameter[] parameters
        {
            get { return m_Params.Select(p => new AnimatorControllerParameter { name = p }).ToArray(); }
        }

        /// <summary>Enters the state; from its start when restart or when it is another state.</summary>
        void Enter(string name, bool restart)
        {
            name = name ?? "";
            if (restart || name != m_State) m_Time = 0f;
            m_State = name;
            m_Stopped = false;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { Enter(stateName, false); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Enter(stateName, true); }
        /// <summary>Stops the state's time until the next CrossFade or SetTrigger.</summary>
        public void Stop() { m_Stopped = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_State, m_Time / StateLength); }

        // ---- parameters ----
        void Param(string name)
        {
            name = name ?? "";
            if (!m_Params.Contains(name)) m_Params.Add(name);
        }
        public void SetTrigger(string name)
        {
            Param(name);
            Enter(StateOfTrigger(name ?? ""), true);
        }
        /// <summary>The state a trigger enters: "XTrigger" gives "X", any other name itself.</summary>
        static string StateOfTrigger(string trigger)
        {
            return trigger.Length > 7 && trigger.EndsWith("Trigger", StringComparison.Ordinal) ? trigger.Substring(0, trigger.Length - 7) : trigger;
        }
        public void ResetTrigger(string name) { Param(name); }
        public void SetBool(string name, bool value) { Param(name); }

        // ---- time ----
        void OnEnable()
        {
            if (m_WasDisabled)
            {
                m_State = ""; m_Time = 0f;
                m_Params.Clear();
                m_Stopped = false;
            }
            m_WasDisabled = false;
            s_Running.Add(this);
        }
        void OnDisable() { m_WasDisabled = true; s_Running.Remove(this); }
        static void Tick()
        {
            foreach (Animator a in s_Running.ToArray())
                if (!a.m_Destroyed && !a.m_Stopped && a.isActiveAndEnabled) a.m_Time += Time.deltaTime * a.speed;
        }

        internal override string Describe() { return m_State == "" ? null : "state=" + m_State; }
    }
}
