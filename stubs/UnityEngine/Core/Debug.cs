// Stand-in for UnityEngine.Debug (Unity engine, not available here): logs to the console and keeps logs and drawn rays for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public struct DrawnRay
        {
            public Vector3 Start;
            public Vector3 Direction;
            public Color Color;
            public float Duration;
            public bool DepthTest;
        }

        // Every message as printed ("text", "Warning: text", "Error: text"); cleared by Player.Boot.
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<DrawnRay> Rays = new List<DrawnRay>();

        // Stops console printing (the lists still fill).
        public static bool Quiet { get; set; }

        public static void Log(object message)
        {
            Write(string.Empty, message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true)
        {
            Rays.Add(new DrawnRay { Start = start, Direction = dir, Color = color, Duration = duration, DepthTest = depthTest });
        }

        internal static void Clear()
        {
            Logs.Clear();
            Rays.Clear();
        }

        private static void Write(string prefix, object message)
        {
            var text = prefix + (message == null ? "Null" : message.ToString());
            Logs.Add(text);
            if (!Quiet)
            {
                Console.WriteLine(text);
            }
        }
    }
}
