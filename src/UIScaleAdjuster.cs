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
        
        // Fetched lazily because AdjustUI runs from both Awake and OnValidate.
        if (_rectTransform == null)
        {
            _rectTransform = GetComponent<RectTransform>();
        }
        
        Vector2 sCREEN_SIZE_DEFULT = SCREEN_SIZE_640_960;
        
        if (_baseAspectRateType == AspectRateType.iPhone5)
        {
            sCREEN_SIZE_DEFULT = SCREEN_SIZE_640_1136;
        }
        
        float num = 1f / GetScreenSizeRate(sCREEN_SIZE_DEFULT, false) - 1f;
        num = Mathf.Max(num, 0f);
        
        // Scale is 1 at the reference aspect or narrower. Example: _scalingValue 0.3 with num 0.33
        // gives about 1.1.
        float num2 = 1f + _scalingValue * num;
                
        // "iPad" models take the fixed _iPadScale instead.
        if (IsIpad())
        {
            num2 = _iPadScale;
        }
        
        _rectTransform.localScale = new Vector3(num2, num2, num2);
    }
}
