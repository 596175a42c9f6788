// Stand-in for UnityEngine.EventSystems.IPointerDownHandler (Unity engine, not available here): the host calls OnPointerDown on a press.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
