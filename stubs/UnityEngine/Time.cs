// Stand-in for the Unity engine, written for this project: the frame clock, advanced by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        static double s_unscaledTime;
        static float s_deltaTime;
        static float s_timeScale = 1f;
        static int s_frameCount;

        /// <summary>Scaled seconds of the last frame: Engine.FrameTime * timeScale.</summary>
        public static float deltaTime
        {
            get { return s_deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_frameCount == 0 ? 0f : Engine.FrameTime; }
        }

        /// <summary>Scaled seconds since the world began.</summary>
        public static float time
        {
            get { return (float)s_time; }
        }

        public static float unscaledTime
        {
            get { return (float)s_unscaledTime; }
        }

        /// <summary>
        /// Advances by the fixed Engine.FrameTime per frame, not by the wall clock as in Unity, so
        /// it stands still between Engine.Step calls.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_unscaledTime; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0 ? 0 : value; }
        }

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        internal static void Advance()
        {
            s_deltaTime = Engine.FrameTime * s_timeScale;
            s_time += s_deltaTime;
            s_unscaledTime += Engine.FrameTime;
            s_frameCount++;
        }

        internal static void Reset()
        {
            s_time = 0;
            s_unscaledTime = 0;
            s_deltaTime = 0;
            s_timeScale = 1f;
            s_frameCount = 0;
        }
    }
}
