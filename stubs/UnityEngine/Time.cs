// Stand-in for the Unity engine's Time: frame time driven by Engine.Step, timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static bool s_InFixedUpdate;
        private static float s_TimeScale = 1f;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static int s_FrameCount;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0 ? 0 : value; }
        }

        /// <summary>Scaled frame time (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime
        {
            get { return s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        /// <summary>Scaled seconds since the start.</summary>
        public static float time
        {
            get { return (float)s_Time; }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        internal static void BeginFrame(float seconds)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = seconds;
            s_DeltaTime = seconds * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_TimeScale = 1f;
            s_DeltaTime = 0;
            s_UnscaledDeltaTime = 0;
            s_FrameCount = 0;
            s_InFixedUpdate = false;
        }
    }
}
