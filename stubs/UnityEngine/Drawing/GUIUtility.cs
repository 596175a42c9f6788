// Stand-in for UnityEngine.GUIUtility (Unity engine, not available here): GUI matrix helpers.
namespace UnityEngine
{
    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
                * Matrix4x4.TRS(-(Vector3)pivotPoint, Quaternion.identity, Vector3.one)
                * GUI.matrix;
        }
    }
}
