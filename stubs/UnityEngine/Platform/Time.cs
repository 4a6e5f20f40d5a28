// Stand-in for the Unity engine: UnityEngine.Time, the simulated clock (Host.Frame advances it).
namespace UnityEngine
{
    public static class Time
    {
        private static double clock;

        public static int frameCount { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float time
        {
            get { return (float)clock; }
        }

        public static float unscaledTime
        {
            get { return (float)clock; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)clock; }
        }

        internal static double timeAsDouble
        {
            get { return clock; }
        }

        internal static void Advance(float seconds)
        {
            frameCount++;
            deltaTime = seconds;
            unscaledDeltaTime = seconds;
            clock += seconds;
        }
    }
}
