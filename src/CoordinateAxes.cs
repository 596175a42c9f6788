/*
 * Axis bit flags: X, Y and Z are 1, 2 and 4, so X | Z is 5.
 */
using System;

/// <summary>座標軸</summary>
[Flags]
public enum CoordinateAxes
{
    X = 1,
    Y = 2,
    Z = 4
}
