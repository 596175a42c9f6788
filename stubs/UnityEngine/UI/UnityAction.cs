// Stand-in for UnityEngine.Events.UnityAction (Unity engine, not available here): a parameterless callback.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
