// Stand-in for UnityEngine.Application (Unity engine, not available here): play state, platform and frame rate, set by the host.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying { get; set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
    }
}
