// Stand-in for UnityEngine.Time: a clock that advances one fixed step per frame.
namespace UnityEngine
{
    public static class Time
    {
        static float s_time, s_unscaledTime;
        static int s_frameCount;
        static float s_timeScale = 1f;

        public static float time { get { return s_time; } }
        public static float deltaTime { get { return EngineHost.FrameStep * s_timeScale; } }
        public static float unscaledTime { get { return s_unscaledTime; } }
        public static float unscaledDeltaTime { get { return EngineHost.FrameStep; } }
        /// <summary>
        /// This advances only with frames, whereas in Unity it tracks real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_unscaledTime; } }
        public static int frameCount { get { return s_frameCount; } }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        internal static void Advance()
        {
            s_time += deltaTime;
            s_unscaledTime += EngineHost.FrameStep;
            s_frameCount++;
        }

        internal static void Reset()
        {
            s_time = s_unscaledTime = 0f;
            s_frameCount = 0;
            s_timeScale = 1f;
        }
    }
}
