// Stand-in for UnityEngine.GUISkin (Unity engine, not available here): the default styles of GUI controls.
namespace UnityEngine
{
    public class GUISkin
    {
        public GUISkin()
        {
            label = new GUIStyle { name = "label", wordWrap = true };
            label.normal.textColor = new Color(0.9f, 0.9f, 0.9f, 1f);
            button = new GUIStyle { name = "button" };
            button.normal.textColor = new Color(0.9f, 0.9f, 0.9f, 1f);
            toggle = new GUIStyle { name = "toggle" };
            toggle.normal.textColor = new Color(0.9f, 0.9f, 0.9f, 1f);
        }

        public GUIStyle label { get; set; }
        public GUIStyle button { get; set; }
        public GUIStyle toggle { get; set; }
    }
}
