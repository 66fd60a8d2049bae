// Stand-in for UnityEngine.Time (Unity engine): the clock advances by a fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of game time per frame (the host runs 50 frames a second).</summary>
        public const float Step = 0.02f;

        private static float levelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = Step;

        internal static void Advance()
        {
            deltaTime = Step * timeScale;
            unscaledDeltaTime = Step;
            time += deltaTime;
            unscaledTime += Step;
            frameCount++;
        }

        internal static void OnLevelLoaded() { levelLoadTime = time; }

        internal static void Reset()
        {
            time = unscaledTime = deltaTime = unscaledDeltaTime = levelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
