// Stand-in for the Unity engine's Time: game time from the player's frames, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        private static float _timeScale = 1f;

        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// Sums the frames' unscaled steps here, where Unity reads the real clock, so it stays
        /// still between frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }

        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

        internal static float levelLoadTime;

        /// <summary>
        /// The last frame's deltaTime, unsmoothed, where Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float fixedTime { get { return time; } }

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * _timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0f;
            unscaledTime = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            levelLoadTime = 0f;
            _timeScale = 1f;
        }
    }
}
