// Stand-in for UnityEngine.Gizmos (Unity engine, not available here): editor drawing kept as records for the host, cleared each new frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        private static int _frame = -1;

        public static readonly List<WireSphere> Drawn = new List<WireSphere>();

        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            if (_frame != Time.frameCount)
            {
                _frame = Time.frameCount;
                Drawn.Clear();
            }
            Drawn.Add(new WireSphere { Center = center, Radius = radius, Color = color });
        }

        public class WireSphere
        {
            public Vector3 Center;
            public float Radius;
            public Color Color;
        }
    }
}
