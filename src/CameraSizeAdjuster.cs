/*
 * Sets the orthographic camera size from the screen aspect so the visible world width matches the
 * reference: size times aspect stays equal to _basisCameraSize times the reference aspect. It runs
 * from Awake and, in the editor, from OnValidate through UIAdjuster.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(Camera))]
public class CameraSizeAdjuster : UIAdjuster
{
    /// <summary>
    /// Inside this class it hides the protected enum of the same name in UIAdjuster.
    /// </summary>
    private enum AspectRateType
    {
        iPhone4,
        iPhone5
    }

    private static readonly Dictionary<AspectRateType, float> ASPECT_RATE_DICT = new Dictionary<AspectRateType, float> { { AspectRateType.iPhone4, SCREEN_SIZE_640_960.x / SCREEN_SIZE_640_960.y }, { AspectRateType.iPhone5, SCREEN_SIZE_640_1136.x / SCREEN_SIZE_640_1136.y } };

    [SerializeField]
    private float _basisCameraSize = 6f;

    [SerializeField]
    private AspectRateType _basisAspectRateType = AspectRateType.iPhone5;

    protected override void AdjustUI()
    {
        base.AdjustUI();
        float basisAspectRate = ASPECT_RATE_DICT[_basisAspectRateType];
        // With base 6 and reference 640/1136 ≈ 0.563, a 0.75 screen gives about 4.51, and a
        // narrower 0.5 screen gives about 6.76.
        GetComponent<Camera>().orthographicSize = _basisCameraSize * basisAspectRate / CurrentAspectRate;
    }
}
