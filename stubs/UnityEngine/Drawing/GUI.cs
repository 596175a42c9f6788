// Stand-in for UnityEngine.GUI (Unity engine, not available here): immediate-mode controls recorded each frame for the host; Toggle answers the host's clicks.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static int _frame = -1;
        private static Color _color = Color.white;
        private static Matrix4x4 _matrix = Matrix4x4.identity;
        private static GUISkin _skin;
        private static bool _clickUsed;

        // This frame's controls, in call order.
        public static readonly List<Drawing> Drawn = new List<Drawing>();

        public static Color color
        {
            get { BeginFrame(); return _color; }
            set { BeginFrame(); _color = value; }
        }

        public static Matrix4x4 matrix
        {
            get { BeginFrame(); return _matrix; }
            set { BeginFrame(); _matrix = value; }
        }

        public static GUISkin skin
        {
            get { return _skin ?? (_skin = new GUISkin()); }
            set { _skin = value; }
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            BeginFrame();
            Record("Label", position, text, style, null, false);
        }

        // One click is used by the first control that takes it, as Unity's event is.
        public static bool Toggle(Rect position, bool value, string text)
        {
            BeginFrame();
            if (!_clickUsed && Input.GetMouseButtonDown(0) && position.Contains(Pointer()))
            {
                _clickUsed = true;
                value = !value;
            }
            Record("Toggle", position, text, skin.toggle, null, value);
            return value;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            BeginFrame();
            if (image == null)
            {
                Debug.LogWarning("null texture passed to GUI.DrawTexture");
                return;
            }
            Record("DrawTexture", position, null, null, image, false);
        }

        // GUI space: y down from the top of the screen, then through the inverse of the GUI matrix.
        private static Vector2 Pointer()
        {
            Vector3 mouse = Input.mousePosition;
            Vector3 point = _matrix.inverse.MultiplyPoint3x4(new Vector3(mouse.x, Screen.height - mouse.y, 0f));
            return new Vector2(point.x, point.y);
        }

        private static void Record(string kind, Rect position, string text, GUIStyle style, Texture texture, bool value)
        {
            Drawn.Add(new Drawing
            {
                Kind = kind,
                Rect = position,
                Text = text,
                Style = style,
                Texture = texture,
                Color = _color,
                Matrix = _matrix,
                Value = value
            });
        }

        // The first GUI use of a new frame drops the last frame's records and state.
        private static void BeginFrame()
        {
            if (_frame == Time.frameCount)
            {
                return;
            }
            _frame = Time.frameCount;
            Drawn.Clear();
            _color = Color.white;
            _matrix = Matrix4x4.identity;
            _clickUsed = false;
        }

        public class Drawing
        {
            public string Kind;
            public Rect Rect;
            public string Text;
            public GUIStyle Style;
            public Texture Texture;
            public Color Color;
            public Matrix4x4 Matrix;
            public bool Value;
        }
    }
}
