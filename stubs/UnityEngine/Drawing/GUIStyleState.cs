// Stand-in for UnityEngine.GUIStyleState (Unity engine, not available here): the text colour of a style state.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }
}
