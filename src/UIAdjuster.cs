/*
 * Base for components that fit the UI to the screen aspect. AdjustUI stores width over height in
 * CurrentAspectRate, and subclasses override it and call base first so the ratio is current. It
 * runs from Awake, in the editor too because of ExecuteInEditMode, and from OnValidate outside
 * play mode, so inspector edits apply at once. Static helpers compare the screen with reference
 * sizes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIAdjuster : MonoBehaviour
{
    /// <summary>
    /// Same values as SCREEN_SIZE_640_960; it is the reference for the parameterless
    /// GetScreenSizeRate.
    /// </summary>
    public static readonly Vector2 SCREEN_SIZE_DEFULT = new Vector2(640f, 960f);

    public static readonly Vector2 SCREEN_SIZE_640_960 = new Vector2(640f, 960f);

    public static readonly Vector2 SCREEN_SIZE_640_1136 = new Vector2(640f, 1136f);

    private float _currentAspectRate;

    private const float SCREEN_SIZE_DEFULT_WIDTH = 640f;

    private const float SCREEN_SIZE_DEFULT_HEIGHT = 960f;

    public float CurrentAspectRate
    {
        get
        {
            return _currentAspectRate;
        }
    }

    protected virtual void Awake()
    {
        AdjustUI();
    }

    protected virtual void OnValidate()
    {
        if (!Application.isPlaying)
        {
            AdjustUI();
        }
    }

    /// <summary>
    /// Substring match on the device model name.
    /// </summary>
    protected static bool IsIpad()
    {
        return SystemInfo.deviceModel.Contains("iPad");
    }

    protected virtual void AdjustUI()
    {
        // For example, 1080x1920 gives 0.5625.
        _currentAspectRate = (float)Screen.width / Screen.height;
    }

    protected static float GetScreenSizeRate(Vector2 defultScreenSize, bool isStandardHeight)
    {
        if (isStandardHeight)
        {
            // Height-based ratio: 640x960 on a 1080x1920 screen gives 1.5 / 1.778 ≈ 0.84.
            return defultScreenSize.y / defultScreenSize.x / ((float)Screen.height / Screen.width);
        }
        // Width-based ratio: the same sizes give 0.667 / 0.5625 ≈ 1.19, which is above 1 on
        // screens narrower than the reference and below 1 on wider ones.
        return defultScreenSize.x / defultScreenSize.y / ((float)Screen.width / Screen.height);
    }

    public static float GetScreenSizeRate()
    {
        return GetScreenSizeRate(SCREEN_SIZE_DEFULT, false);
    }

    protected static float GetScreenSizeRateDistance(Vector2 defultScreenSize)
    {
        // heightRateDistance is positive when the screen is wider than the reference and
        // widthRateDistance when it is taller.
        // Max keeps the positive difference, or 0 when the aspects match.
        float heightRateDistance = defultScreenSize.y / defultScreenSize.x - (float)Screen.height / Screen.width;
        float widthRateDistance = defultScreenSize.x / defultScreenSize.y - (float)Screen.width / Screen.height;
        return Mathf.Max(heightRateDistance, widthRateDistance);
    }

    /// <summary>
    /// Reference aspect choice used by UIPositionAdjuster and UIScaleAdjuster to select 640x960 or
    /// 640x1136.
    /// </summary>
    protected enum AspectRateType
    {
        iPhone4,
        iPhone5
    }
}
