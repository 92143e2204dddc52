// Stand-in for Unity's UnityEngine.Time: a simulated clock advanced by the PlayerLoop, a frame's real
// time at a time (PlayerLoop.FrameTime), scaled by timeScale; fixed steps of fixedDeltaTime in scaled
// time.
namespace UnityEngine {
    public static class Time {
        static float timeScaleValue = 1f;
        static bool inFixedStep;
        static float deltaTimeValue;

        /// <summary>
        /// Unlike Unity, where time reads as fixedTime inside FixedUpdate, this value does not
        /// change during a fixed step; only deltaTime switches to fixedDeltaTime there.
        /// </summary>
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get; private set; }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        public static float deltaTime {
            get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; }
        }

        /// <summary>
        /// This stub returns the frame's deltaTime unchanged, while Unity smooths it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime {
            get { return deltaTimeValue; }
        }

        public static float timeScale {
            get { return timeScaleValue; }
            set { timeScaleValue = Mathf.Max(0f, value); }
        }

        internal static void BeginFrame(float realDelta) {
            frameCount++;
            unscaledDeltaTime = realDelta;
            unscaledTime += realDelta;
            realtimeSinceStartup += realDelta;
            deltaTimeValue = Mathf.Min(realDelta, maximumDeltaTime) * timeScaleValue;
            time += deltaTimeValue;
        }

        internal static void BeginFixedStep() {
            fixedTime += fixedDeltaTime;
            inFixedStep = true;
        }

        internal static void EndFixedStep() {
            inFixedStep = false;
        }

        internal static void LevelLoaded() {
            levelLoadTime = time;
        }

        internal static void ResetClock() {
            time = unscaledTime = realtimeSinceStartup = fixedTime = levelLoadTime = 0f;
            deltaTimeValue = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScaleValue = 1f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }
    }
}
