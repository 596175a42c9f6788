/*
 * Scales the RectTransform uniformly by how much wider the screen is than the chosen reference,
 * adding _scalingValue per unit of extra width. On iPad it uses the fixed _iPadScale instead.
 */
using UnityEngine;

public class UIScaleAdjuster : UIAdjuster
{
    private RectTransform _rectTransform;

    [SerializeField]
    private AspectRateType _baseAspectRateType;

    [SerializeField]
    private float _scalingValue;

    [SerializeField]
    private float _iPadScale = 1f;

    protected override void AdjustUI()
    {
        base.AdjustUI();
        
        if (_rectTransform == null)
        {
            _rectTransform = GetComponent<RectTransform>();
        }
        
        Vector2 basisScreenSize = SCREEN_SIZE_640_960;
        
        if (_baseAspectRateType == AspectRateType.iPhone5)
        {
            basisScreenSize = SCREEN_SIZE_640_1136;
        }
        
        // Same measure as in UIPositionAdjuster: screen aspect over reference aspect minus 1,
        // clamped to 0 for taller screens.
        float extraWidthRate = 1f / GetScreenSizeRate(basisScreenSize, false) - 1f;
        extraWidthRate = Mathf.Max(extraWidthRate, 0f);
        
        // Scale is 1 at the reference aspect or narrower. Example: _scalingValue 0.3 with extraWidthRate 0.33
        // gives about 1.1.
        float scale = 1f + _scalingValue * extraWidthRate;
                
        if (IsIpad())
        {
            // On iPad the computed scale is replaced entirely, not multiplied.
            scale = _iPadScale;
        }
        
        _rectTransform.localScale = new Vector3(scale, scale, scale);
    }
}
