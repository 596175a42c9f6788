// Stand-in for UnityEngine.EventSystems.IEventSystemHandler (Unity engine, not available here): marker of event receivers.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
