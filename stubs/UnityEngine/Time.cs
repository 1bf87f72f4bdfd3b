// Stands in for UnityEngine.Time: frame clock advanced by EngineHost.Step (1/60 s a frame, scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        internal static double s_unscaledTime;
        private static float s_deltaTime;
        private static float s_unscaledDeltaTime;
        private static float s_timeScale = 1f;
        private static int s_frameCount;

        public static float time
        {
            get { return (float)s_time; }
        }

        public static float deltaTime
        {
            get { return s_deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_unscaledDeltaTime; }
        }

        /// <summary>
        /// Returns the plain deltaTime, whereas Unity smooths this value over recent frames.
        /// </summary>
        public static float smoothDeltaTime
        {
            get { return s_deltaTime; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        internal static void Advance()
        {
            s_frameCount++;
            s_unscaledDeltaTime = EngineHost.FrameTime;
            s_deltaTime = EngineHost.FrameTime * s_timeScale;
            s_time += (double)EngineHost.FrameTime * s_timeScale;
            s_unscaledTime += EngineHost.FrameTime;
        }
    }
}
