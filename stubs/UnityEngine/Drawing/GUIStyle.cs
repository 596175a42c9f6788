// Stand-in for UnityEngine.GUIStyle (Unity engine, not available here): immediate-mode GUI text settings, kept with each drawn record.
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle()
        {
            name = "";
            normal = new GUIStyleState();
        }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            fontSize = other.fontSize;
            wordWrap = other.wordWrap;
            normal = new GUIStyleState { textColor = other.normal.textColor };
        }

        public string name { get; set; }
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public GUIStyleState normal { get; set; }
    }
}
