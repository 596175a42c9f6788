// Stand-in for ProBuilder's pb_ShapeGenerator (store package, not available here): only the cube.
using UnityEngine;

namespace ProBuilder2.Common
{
    public static class pb_ShapeGenerator
    {
        // Corner signs of the six faces, four corners each (front, back, left, right, top, bottom).
        private static readonly int[,] CubeFaces =
        {
            { -1, -1, -1 }, { 1, -1, -1 }, { -1, 1, -1 }, { 1, 1, -1 },
            { 1, -1, 1 }, { -1, -1, 1 }, { 1, 1, 1 }, { -1, 1, 1 },
            { -1, -1, 1 }, { -1, -1, -1 }, { -1, 1, 1 }, { -1, 1, -1 },
            { 1, -1, -1 }, { 1, -1, 1 }, { 1, 1, -1 }, { 1, 1, 1 },
            { -1, 1, -1 }, { 1, 1, -1 }, { -1, 1, 1 }, { 1, 1, 1 },
            { -1, -1, 1 }, { 1, -1, 1 }, { -1, -1, -1 }, { 1, -1, -1 }
        };

        // A cube of this size centred on the origin: 24 vertices (4 a face), 8 shared corners of 3 vertices each.
        public static pb_Object CubeGenerator(Vector3 size)
        {
            Vector3[] points = new Vector3[24];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new Vector3(CubeFaces[i, 0] * size.x * 0.5f, CubeFaces[i, 1] * size.y * 0.5f, CubeFaces[i, 2] * size.z * 0.5f);
            }
            pb_Object pb = pb_Object.CreateInstanceWithPoints(points);
            pb.gameObject.name = "Cube";
            return pb;
        }
    }
}
