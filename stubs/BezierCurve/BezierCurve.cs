// Stand-in for the Bezier Curve Editor package's BezierCurve (store package, not available here): cubic segments through world-space control points.
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
    // Anchor, handle, handle, anchor, handle, handle, anchor...: 3n+1 points for n segments, or 3n when closed
    // (the last segment returns to points[0]).
    public Vector3[] points = new Vector3[0];
    public bool close;

    public int segmentCount
    {
        get
        {
            if (points == null)
            {
                return 0;
            }
            return close ? points.Length / 3 : (points.Length - 1) / 3;
        }
    }

    // t in 0..1 over the whole curve, each segment taking an equal share.
    public Vector3 GetPointAt(float t)
    {
        int count = segmentCount;
        if (count <= 0)
        {
            return points != null && points.Length > 0 ? points[0] : transform.position;
        }
        float scaled = Mathf.Clamp01(t) * count;
        int segment = Mathf.Min((int)scaled, count - 1);
        float u = scaled - segment;
        int i = segment * 3;
        Vector3 p0 = points[i];
        Vector3 p1 = points[i + 1];
        Vector3 p2 = points[i + 2];
        Vector3 p3 = points[(i + 3) % points.Length];
        float v = 1f - u;
        return p0 * (v * v * v) + p1 * (3f * v * v * u) + p2 * (3f * v * u * u) + p3 * (u * u * u);
    }
}
