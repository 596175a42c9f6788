// Stand-in for UnityEngine.UI.Text (Unity engine, not available here): legacy text whose mesh is one fontSize-square quad a character, newlines included.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string _text = string.Empty;
        private int _fontSize = 14;
        private TextAnchor _alignment = TextAnchor.UpperLeft;

        protected Text()
        {
        }

        public virtual string text
        {
            get { return _text; }
            set
            {
                string next = value ?? string.Empty;
                if (_text == next)
                {
                    return;
                }
                _text = next;
                // Unity's fontSize setter, and its text setter for non-empty text, also call
                // SetLayoutDirty; here only the vertices are marked dirty.
                SetVerticesDirty();
            }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize == value)
                {
                    return;
                }
                _fontSize = value;
                SetVerticesDirty();
            }
        }

        public TextAnchor alignment
        {
            get { return _alignment; }
            set
            {
                if (_alignment == value)
                {
                    return;
                }
                _alignment = value;
                SetVerticesDirty();
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            if (_text.Length == 0)
            {
                return;
            }
            RectTransform rt = rectTransform;
            Rect r = rt != null ? rt.rect : new Rect(0f, 0f, 0f, 0f);
            float size = _fontSize;
            string[] lines = _text.Split('\n');
            int column = (int)_alignment % 3;
            int row = (int)_alignment / 3;
            float blockHeight = lines.Length * size;
            float top = row == 0 ? r.yMax : row == 1 ? r.center.y + blockHeight / 2f : r.yMin + blockHeight;
            UIVertex[] quad = new UIVertex[4];
            for (int i = 0; i < lines.Length; i++)
            {
                // Every character is exactly fontSize wide and lines are exactly fontSize apart,
                // with no wrapping at the rect's edge; Unity measures glyphs from the font and
                // wraps by default.
                float lineWidth = lines[i].Length * size;
                float x = column == 0 ? r.xMin : column == 1 ? r.center.x - lineWidth / 2f : r.xMax - lineWidth;
                float y = top - i * size;
                for (int j = 0; j < lines[i].Length; j++)
                {
                    SetQuad(quad, x, y, size, size);
                    vh.AddUIVertexQuad(quad);
                    x += size;
                }
                if (i < lines.Length - 1)
                {
                    // The newline's quad: empty, at the end of its line.
                    SetQuad(quad, x, y, 0f, 0f);
                    vh.AddUIVertexQuad(quad);
                }
            }
        }

        // Unity's glyph order: top-left, top-right, bottom-right, bottom-left.
        private void SetQuad(UIVertex[] quad, float left, float top, float width, float height)
        {
            Color c = color;
            quad[0] = Vertex(new Vector3(left, top), c, new Vector2(0f, 1f));
            quad[1] = Vertex(new Vector3(left + width, top), c, new Vector2(1f, 1f));
            quad[2] = Vertex(new Vector3(left + width, top - height), c, new Vector2(1f, 0f));
            quad[3] = Vertex(new Vector3(left, top - height), c, new Vector2(0f, 0f));
        }

        private static UIVertex Vertex(Vector3 position, Color color, Vector2 uv)
        {
            UIVertex vertex = UIVertex.simpleVert;
            vertex.position = position;
            vertex.color = color;
            vertex.uv0 = uv;
            return vertex;
        }
    }
}
