// Stand-in for UnityEngine.EventSystems.IPointerClickHandler (Unity engine, not available here): the host calls OnPointerClick on a click.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
