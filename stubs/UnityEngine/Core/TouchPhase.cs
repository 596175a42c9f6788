// Stand-in for UnityEngine.TouchPhase (Unity engine, not available here): the phases of a touch.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}
