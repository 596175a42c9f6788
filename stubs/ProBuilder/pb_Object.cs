// Stand-in for ProBuilder's pb_Object (store package, not available here): editable mesh data (vertices, colors, shared-position groups); Refresh copies it to what the mesh shows.
using System.Collections.Generic;
using UnityEngine;

namespace ProBuilder2.Common
{
    public class pb_Object : MonoBehaviour
    {
        [SerializeField] private Vector3[] _vertices = new Vector3[0];
        [SerializeField] private Color[] _colors = new Color[0];
        [SerializeField] private pb_IntArray[] _sharedIndices = new pb_IntArray[0];
        private Color[] _meshColors = new Color[0];

        public Color[] colors { get { return (Color[])_colors.Clone(); } }
        public pb_IntArray[] sharedIndices { get { return _sharedIndices; } }

        // Host side: the vertex colors of the mesh as of the last Refresh.
        public Color[] MeshColors { get { return (Color[])_meshColors.Clone(); } }

        // A new GameObject "pb_Object" holding these vertices (white), grouped by shared position.
        public static pb_Object CreateInstanceWithPoints(Vector3[] points)
        {
            GameObject go = new GameObject("pb_Object");
            pb_Object pb = go.AddComponent<pb_Object>();
            pb.SetVertices(points);
            pb.Refresh();
            return pb;
        }

        public void SetVertices(Vector3[] points)
        {
            _vertices = (Vector3[])points.Clone();
            _colors = new Color[_vertices.Length];
            for (int i = 0; i < _colors.Length; i++)
            {
                _colors[i] = Color.white;
            }
            List<Vector3> positions = new List<Vector3>();
            List<List<int>> groups = new List<List<int>>();
            for (int i = 0; i < _vertices.Length; i++)
            {
                int group = positions.FindIndex(p => p == _vertices[i]);
                if (group < 0)
                {
                    positions.Add(_vertices[i]);
                    groups.Add(new List<int>());
                    group = groups.Count - 1;
                }
                groups[group].Add(i);
            }
            _sharedIndices = groups.ConvertAll(g => new pb_IntArray(g.ToArray())).ToArray();
        }

        // As ProBuilder: colors of the wrong length give all white.
        public void SetColors(Color[] colors)
        {
            if (colors != null && colors.Length == _vertices.Length)
            {
                _colors = (Color[])colors.Clone();
                return;
            }
            _colors = new Color[_vertices.Length];
            for (int i = 0; i < _colors.Length; i++)
            {
                _colors[i] = Color.white;
            }
        }

        public void Refresh()
        {
            _meshColors = (Color[])_colors.Clone();
        }
    }
}
