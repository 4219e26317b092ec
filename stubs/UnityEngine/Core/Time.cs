// Stand-in for Unity's UnityEngine.Time: scaled and unscaled clocks advanced by the host's frame step.
namespace UnityEngine
{
    public static class Time
    {
        internal static float scaledDelta, unscaledDelta, scaledTime, unscaledClock, fixedClock, levelStart;
        internal static bool inFixedStep;
        static float scale = 1f;

        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : scaledDelta; }
        }

        public static float unscaledDeltaTime
        {
            get { return unscaledDelta; }
        }

        public static float time
        {
            get { return inFixedStep ? fixedClock : scaledTime; }
        }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            scaledDelta = unscaledDelta = scaledTime = unscaledClock = fixedClock = levelStart = 0f;
            inFixedStep = false;
            scale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
