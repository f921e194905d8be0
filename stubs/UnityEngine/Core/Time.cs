// Stand-in for UnityEngine.Time (Unity is not on this machine): a fixed frame step so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_Unscaled;
        static int s_Frame;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Unity measures deltaTime from real frame time, but this stub starts it at
        /// PlayerLoop.FrameStep and only Advance changes it.
        /// </summary>
        public static float deltaTime { get; private set; } = PlayerLoop.FrameStep;
        public static float unscaledDeltaTime { get; private set; } = PlayerLoop.FrameStep;
        public static float fixedDeltaTime { get; } = PlayerLoop.FrameStep;
        public static float time { get { return s_Time; } }
        internal static float unscaledTime { get { return s_Unscaled; } }
        internal static int frameCount { get { return s_Frame; } }

        internal static void Advance(float step)
        {
            s_Frame++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            s_Unscaled += step;
            s_Time += deltaTime;
        }
        internal static void Reset() { s_Time = s_Unscaled = 0f; s_Frame = 0; timeScale = 1f; deltaTime = unscaledDeltaTime = PlayerLoop.FrameStep; }
    }
}
