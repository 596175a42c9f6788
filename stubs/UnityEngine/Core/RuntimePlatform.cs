// Stand-in for UnityEngine.RuntimePlatform (Unity engine, not available here): the platforms, with Unity's values.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11
    }
}
