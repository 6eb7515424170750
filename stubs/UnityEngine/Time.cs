// Stand-in for UnityEngine.Time (Unity engine; not available off Unity): every frame is 1/60 s of game time.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        static float levelLoadTime;
        internal static void LevelLoaded() => levelLoadTime = time;
        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            unscaledDeltaTime = dt;
            time += deltaTime;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
        }
    }
}
