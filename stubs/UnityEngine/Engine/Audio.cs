// Stand-in for Unity's AudioSource and AudioListener (Unity is not on this machine): a source keeps what it plays — clip, loop, volume — and plays on enable when playOnAwake; no clip data exists, so a clip that does not loop ends after ClipLength seconds of real (unscaled) time. Nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        // The run of this very component; an Instantiate copy starts its own (the copier leaves it).
        sealed class Run { public bool Playing, Paused; public float Start, PausedAt, OneShotEnd = -1f; }
        readonly Run m_Run = new Run();
        AudioClip m_Clip;
        const float ClipLength = 1f;

        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        /// <summary>Changing the clip stops what was playing, as in Unity.</summary>
        public AudioClip clip
        {
            get { return m_Clip; }
            set { if (!ReferenceEquals(value, m_Clip)) { m_Run.Playing = m_Run.Paused = false; } m_Clip = value; }
        }

        static float Now { get { return Time.unscaledTime; } }
        /// <summary>Seconds of the clip played since Play, not wrapped.</summary>
        float Played { get { return m_Run.Paused ? m_Run.PausedAt : Now - m_Run.Start; } }
        bool ClipPlaying { get { return m_Run.Playing && !m_Run.Paused && m_Clip != null && (loop || Played < ClipLength); } }
        public bool isPlaying { get { return ClipPlaying || m_Run.OneShotEnd > Now; } }

        public void Play()
        {
            if (m_Clip == null) return;
            m_Run.Playing = true;
            m_Run.Paused = false;
            m_Run.Start = Now;
        }
        public void Stop() { m_Run.Playing = m_Run.Paused = false; m_Run.OneShotEnd = -1f; }
        public void Pause() { if (ClipPlaying) { m_Run.PausedAt = Now - m_Run.Start; m_Run.Paused = true; } }
        public void UnPause() { if (m_Run.Paused) { m_Run.Start = Now - m_Run.PausedAt; m_Run.Paused = false; } }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            m_Run.OneShotEnd = Mathf.Max(m_Run.OneShotEnd, Now + ClipLength);
        }
        /// <summary>Plays a clip from a new object at the point, destroyed when the clip ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("ClipAtPoint");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(go, (clip != null ? ClipLength : 0f) * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
        }

        void OnEnable() { if (playOnAwake && m_Clip != null) Play(); }
        void OnDisable() { Stop(); }

        internal override string Describe()
        {
            if (m_Clip == null) return null;
            return "audio=" + m_Clip.name + (isPlaying ? " playing" : " stopped") + (loop ? " loop" : "");
        }
    }
}
