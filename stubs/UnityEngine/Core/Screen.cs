// Stand-in for UnityEngine.Screen (Unity engine, not available here): screen size in pixels, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
    }
}
