// Stand-in for UnityEngine.Time (Unity engine; not available off Unity): every frame is 1/60 s of game time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeExact, unscaledExact, levelLoadTime;
        public static float time => (float)timeExact;
        public static float unscaledTime => (float)unscaledExact;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This is unscaled game time built from fixed frame steps, not the wall-clock time that
        /// Unity reports.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledExact;
        public static float timeSinceLevelLoad => (float)(timeExact - levelLoadTime);
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void LevelLoaded() => levelLoadTime = timeExact;
        internal static void Advance(double dt)
        {
            frameCount++;
            deltaTime = (float)(dt * timeScale);
            unscaledDeltaTime = (float)dt;
            timeExact += dt * timeScale;
            unscaledExact += dt;
        }
    }
}
