// Stand-in for UnityEngine.Animator (Unity is not on this machine). No controller asset exists, so a
// layer's current state is the one Play / CrossFade last set, and a trigger also enters a state (a
// plain stand-in rule) so code that reads the state back sees it: SetTrigger("XTrigger") enters
// state "X" (the games name a trigger after its state plus "Trigger"), any other SetTrigger("X")
// enters "X". Parameters are kept as set.
// The state's time runs with the frame (after Update, times speed); every state is 1 s long. Enabling
// the animator again starts it afresh (entry state "", no parameters), unless
// keepAnimatorControllerStateOnDisable.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    internal enum AnimatorUpdateMode { Normal, UnscaledTime }
    internal enum AnimatorControllerParameterType { Bool, Trigger }

    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
        internal AnimatorControllerParameterType type { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int fullPathHash, int shortNameHash, float normalizedTime, float length)
        {
            this.fullPathHash = fullPathHash; this.shortNameHash = shortNameHash; this.normalizedTime = normalizedTime; this.length = length;
        }
        internal int fullPathHash { get; }
        internal int shortNameHash { get; }
        /// <summary>Time in the state over its length: keeps growing past 1.</summary>
        public float normalizedTime { get; }
        public float length { get; }
        public float speed { get { return 1f; } }
        /// <summary>The state's name, or its full path "Base Layer.Name".</summary>
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == fullPathHash || h == shortNameHash; }
    }

    public class Animator : Behaviour
    {
        internal const float StateLength = 1f;
        class Layer { public string State = ""; public int Hash; public float Time; }
        class Param { public AnimatorControllerParameterType Type; public bool B; }
        static readonly HashSet<Animator> s_Running = new HashSet<Animator>();
        static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
        static Animator()
        {
            PlayerLoop.AfterUpdate += Tick;
            PlayerLoop.OnReset += s_Running.Clear;
        }

        readonly List<Layer> m_Layers = new List<Layer> { new Layer() };
        readonly Dictionary<string, Param> m_Params = new Dictionary<string, Param>();
        bool m_Stopped, m_WasDisabled;

        public float speed { get; set; } = 1f;
        internal AnimatorUpdateMode updateMode { get; set; }
        internal bool keepAnimatorControllerStateOnDisable { get; set; }
        /// <summary>The parameters set so far (no controller declares any).</summary>
        public AnimatorControllerParameter[] parameters
        {
            get { return m_Params.Select(p => new AnimatorControllerParameter { name = p.Key, type = p.Value.Type }).ToArray(); }
        }

        /// <summary>Unity's hash of a name (CRC-32 of its UTF-8 bytes); the name is remembered for the hash overloads.</summary>
        internal static int StringToHash(string name)
        {
            name = name ?? "";
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            int hash = (int)~crc;
            lock (s_Names) s_Names[hash] = name;
            return hash;
        }
        static string LayerName(int layer) { return layer == 0 ? "Base Layer" : "Layer " + layer; }

        Layer LayerAt(int layer)
        {
            if (layer < 0) layer = 0;
            while (m_Layers.Count <= layer) m_Layers.Add(new Layer());
            return m_Layers[layer];
        }
        /// <summary>Enters the state; normalizedTime -infinity keeps the time of a state already current.</summary>
        void Enter(int layer, string name, int hash, float normalizedTime)
        {
            Layer l = LayerAt(layer);
            string prefix = LayerName(Math.Max(0, layer)) + ".";
            if (name != null && name.StartsWith(prefix)) { name = name.Substring(prefix.Length); hash = StringToHash(name); }
            bool same = l.Hash == hash;
            l.Hash = hash; l.State = name;
            if (!same || !float.IsNegativeInfinity(normalizedTime)) l.Time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * StateLength;
            m_Stopped = false;
        }

        internal void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Enter(layer, stateName ?? "", StringToHash(stateName), normalizedTime); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) { Play(stateName, layer, normalizedTimeOffset); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) { Play(stateName, layer, fixedTimeOffset / StateLength); }
        /// <summary>Stops the state's time until the next Play, CrossFade or SetTrigger.</summary>
        public void Stop() { m_Stopped = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = layerIndex >= 0 && layerIndex < m_Layers.Count ? m_Layers[layerIndex] : new Layer();
            int full = l.State != null ? StringToHash(LayerName(Math.Max(0, layerIndex)) + "." + l.State) : l.Hash;
            return new AnimatorStateInfo(full, l.Hash, l.Time / StateLength, StateLength);
        }

        // ---- parameters ----
        Param Get(string name, AnimatorControllerParameterType type)
        {
            name = name ?? "";
            if (!m_Params.TryGetValue(name, out Param p)) m_Params[name] = p = new Param { Type = type };
            p.Type = type;
            return p;
        }
        public void SetTrigger(string name)
        {
            Get(name, AnimatorControllerParameterType.Trigger).B = false;   // taken at once by entering the state
            Play(StateOfTrigger(name ?? ""), 0, 0f);
        }
        /// <summary>The state a trigger enters: "XTrigger" gives "X", any other name itself.</summary>
        static string StateOfTrigger(string trigger)
        {
            return trigger.Length > 7 && trigger.EndsWith("Trigger", StringComparison.Ordinal) ? trigger.Substring(0, trigger.Length - 7) : trigger;
        }
        public void ResetTrigger(string name) { Get(name, AnimatorControllerParameterType.Trigger).B = false; }
        public void SetBool(string name, bool value) { Get(name, AnimatorControllerParameterType.Bool).B = value; }

        // ---- time ----
        void OnEnable()
        {
            if (m_WasDisabled && !keepAnimatorControllerStateOnDisable)
            {
                m_Layers.Clear(); m_Layers.Add(new Layer());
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
            {
                if (a.m_Destroyed || a.m_Stopped || !a.isActiveAndEnabled) continue;
                float dt = a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
                foreach (Layer l in a.m_Layers) l.Time += dt * a.speed;
            }
        }

        internal override string Describe()
        {
            Layer l = m_Layers[0];
            return l.State == "" ? null : "state=" + (l.State ?? "#" + l.Hash);
        }
    }
}
