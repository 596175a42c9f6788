// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity engine, not available here): the pointer event the host hands to handlers.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton
        {
            Left = 0
        }

        public PointerEventData()
        {
        }

        public InputButton button { get; set; }
    }
}
