// Stand-in for UnityEngine.SystemInfo (Unity engine, not available here): the device model, set by the host.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "PC";
    }
}
