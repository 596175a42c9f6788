/*
 * Eases a Vector3 between two points, each axis smoothed on its own with the same t.
 */
using UnityEngine;

/// <summary>ベクトルの計算</summary>
public static class VectorCalculator
{
    /// <summary>Mathf.SmoothStep on each axis.</summary>
    public static Vector3 SmoothStep(Vector3 from, Vector3 to, float t)
    {
        return new Vector3(Mathf.SmoothStep(from.x, to.x, t), Mathf.SmoothStep(from.y, to.y, t), Mathf.SmoothStep(from.z, to.z, t));
    }
}
