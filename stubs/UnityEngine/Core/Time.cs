// Stand-in for UnityEngine.Time (Unity engine, not available here): a fixed 1/60 s frame; scaled and unscaled clocks.
using System;

namespace UnityEngine
{
    public static class Time
    {
        private static double _time;
        private static double _unscaledTime;
        private static float _timeScale = 1f;

        public static float time { get { return (float)_time; } }
        /// <summary>
        /// Every frame lasts exactly Player.FrameLength here, while Unity measures deltaTime from
        /// real frame time.
        /// </summary>
        public static float deltaTime { get { return Player.FrameLength * _timeScale; } }
        public static float unscaledTime { get { return (float)_unscaledTime; } }
        public static float unscaledDeltaTime { get { return Player.FrameLength; } }
        /// <summary>
        /// This follows the simulated unscaled clock, not a wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)_unscaledTime; } }
        /// <summary>
        /// This defaults to one frame length, while Unity's default is 0.02 s.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = Player.FrameLength;
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = Math.Max(0f, value); }
        }

        // Scaled time in double precision, for WaitForSeconds deadlines.
        internal static double Now { get { return _time; } }

        internal static void BeginFrame()
        {
            frameCount++;
        }

        internal static void EndFrame()
        {
            _time += (double)Player.FrameLength * _timeScale;
            _unscaledTime += Player.FrameLength;
        }

        internal static void Reset()
        {
            _time = 0;
            _unscaledTime = 0;
            _timeScale = 1f;
            fixedDeltaTime = Player.FrameLength;
            frameCount = 0;
        }
    }
}
