/*
 * Each method changes one part of a Transform's local position, rotation or scale by reading the
 * whole Vector3, changing one field and writing it back. Vector3 is a struct, so changing a field
 * of the property's copy alone would not move the Transform.
 */
using UnityEngine;

/// <summary>Transformの拡張メソッド; each keeps the other axes.</summary>
public static class TransformExtensions
{
    public static void SetLocalPositionX(this Transform self, float x)
    {
        var position = self.localPosition;
        position.x = x;
        self.localPosition = position;
    }

    public static void SetLocalPositionY(this Transform self, float y)
    {
        var position = self.localPosition;
        position.y = y;
        self.localPosition = position;
    }

    public static void SetLocalPositionZ(this Transform self, float z)
    {
        var position = self.localPosition;
        position.z = z;
        self.localPosition = position;
    }

    public static void SetLocalEulerAngleX(this Transform self, float x)
    {
        var angles = self.localEulerAngles;
        angles.x = x;
        self.localEulerAngles = angles;
    }

    public static void SetLocalEulerAngleY(this Transform self, float y)
    {
        var angles = self.localEulerAngles;
        angles.y = y;
        self.localEulerAngles = angles;
    }

    public static void SetLocalEulerAngleZ(this Transform self, float z)
    {
        var angles = self.localEulerAngles;
        angles.z = z;
        self.localEulerAngles = angles;
    }

    /// <summary>
    /// Works on world angles, unlike the Local setters; with an unrotated parent both give the same
    /// result.
    /// </summary>
    public static void SetEulerAngleZ(this Transform self, float z)
    {
        var angles = self.eulerAngles;
        angles.z = z;
        self.eulerAngles = angles;
    }

    /// <summary>
    /// A relative turn about world z: a z of 350 plus 20 writes 370, the same orientation as 10.
    /// </summary>
    public static void AddEulerAngleZ(this Transform self, float z)
    {
        var angles = self.eulerAngles;
        angles.z += z;
        self.eulerAngles = angles;
    }

    /// <summary>
    /// Replaces all three axes at once, unlike the single-axis setters.
    /// </summary>
    public static void SetLocalScale(this Transform self, float x, float y, float z)
    {
        self.localScale = new Vector3(x, y, z);
    }

    public static void SetLocalScaleZ(this Transform self, float z)
    {
        var scale = self.localScale;
        scale.z = z;
        self.localScale = scale;
    }
}
