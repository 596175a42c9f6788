/*
 * Adds horizontal spacing between the characters of a UI Text by moving each character's vertices
 * after the mesh is built. ModifyMesh reads the mesh as a triangle stream with six vertices per
 * character. It passes the stream to ModifyVertices and then rebuilds the mesh from the shifted
 * list. The spacing setter marks the graphic's vertices dirty, so the mesh is regenerated with the
 * new value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/Letter Spacing", 14)]
    public class LetterSpacing : BaseMeshEffect
    {
        /// <summary>
        /// Spacing is given in hundredths of the font size, and 0 leaves the text unchanged.
        /// </summary>
        [SerializeField] private float m_spacing = 0;

        protected LetterSpacing() { }

        public float spacing
        {
            get { return m_spacing; }
            // Returning early on an equal value avoids a needless mesh rebuild.
            set { if (m_spacing == value) return; m_spacing = value; if (graphic != null) graphic.SetVerticesDirty(); }
        }

        public void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive())
                return;
            Text text = GetComponent<Text>();
            if (text == null)
            {
                Debug.LogWarning("LetterSpacing: Missing Text component");
                return;
            }
            string[] lines = text.text.Split('\n');
            Vector3 pos;
            // For example, spacing 10 with fontSize 20 gives 2 units between neighbouring
            // characters.
            float letterSpacing = spacing * text.fontSize / 100;
            float lineOffset = 0f;
            var baseIndex = 0;
            // lineOffset is the fraction of a line's added width to shift back, so left, centered
            // and right lines stay anchored to their alignment.
            switch (text.alignment)
            {
                case TextAnchor.LowerLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.UpperLeft:
                    lineOffset = 0f;
                    break;
                case TextAnchor.LowerCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.UpperCenter:
                    lineOffset = 0.5f;
                    break;
                case TextAnchor.LowerRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.UpperRight:
                    lineOffset = 1f;
                    break;
            }

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                // For a centered line of 5 characters with letterSpacing 2, this is (5-1)*2*0.5 =
                // 4, so the characters move by -4, -2, 0, 2 and 4.
                float lineLength = (line.Length - 1) * letterSpacing * lineOffset;

                for (int j = 0; j < line.Length; j++)
                {
                    // Each character takes six consecutive vertices (two triangles), and baseIndex
                    // counts characters across all lines.
                    int index = baseIndex * 6;
                    int index1 = baseIndex * 6 + 1;
                    int index2 = baseIndex * 6 + 2;
                    int index3 = baseIndex * 6 + 3;
                    int index4 = baseIndex * 6 + 4;
                    int index5 = baseIndex * 6 + 5;

                    // Stops, leaving later characters unmoved, once index3 is past the end of the
                    // stream.
                    if (index3 > verts.Count - 1)
                    {
                        return;
                    }
                    UIVertex vt = verts[index];
                    UIVertex vt1 = verts[index1];
                    UIVertex vt2 = verts[index2];
                    UIVertex vt3 = verts[index3];
                    UIVertex vt4 = verts[index4];
                    UIVertex vt5 = verts[index5];

                    pos = Vector3.right * (letterSpacing * j - lineLength);

                    vt.position += pos;
                    vt1.position += pos;
                    vt2.position += pos;
                    vt3.position += pos;
                    vt4.position += pos;
                    vt5.position += pos;
                    verts[index] = vt;
                    verts[index1] = vt1;
                    verts[index2] = vt2;
                    verts[index3] = vt3;
                    verts[index4] = vt4;
                    verts[index5] = vt5;
                    baseIndex++;
                }
                // Skips one more six-vertex group per line, matching the '\n' that Split dropped
                // from line.
                baseIndex++;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            List<UIVertex> output = new List<UIVertex>();
            vh.GetUIVertexStream(output);

            ModifyVertices(output);

            // Replaces the mesh with the shifted stream; vertices are only moved, never added or
            // removed.
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }
}
