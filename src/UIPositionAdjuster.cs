/*
 * Places the RectTransform by screen aspect. It measures how much wider the screen is than the
 * chosen reference, with zero for equal or narrower screens, and adds that fraction of
 * _moveDistance to _baisisPos. On iPad it uses _iPadBaisisPos with no movement.
 */
using UnityEngine;

public class UIPositionAdjuster : UIAdjuster
{
    private RectTransform _rectTransform;

    [SerializeField]
    private AspectRateType _baseAspectRateType;

    [SerializeField]
    private Vector2 _baisisPos = Vector2.zero;

    [SerializeField]
    private Vector2 _moveDistance = Vector2.zero;

    [SerializeField]
    private Vector2 _iPadBaisisPos = Vector2.zero;

    protected override void AdjustUI()
    {
        base.AdjustUI();
        
        // Fetched here because AdjustUI is also reached from OnValidate in the editor.
        if (_rectTransform == null)
        {
            _rectTransform = GetComponent<RectTransform>();
        }
        
        Vector2 basisScreenSize = SCREEN_SIZE_640_960;
        if (_baseAspectRateType == AspectRateType.iPhone5)
        {
            basisScreenSize = SCREEN_SIZE_640_1136;
        }
        
        // 1 / GetScreenSizeRate is the screen aspect over the reference aspect: 640x1136 (0.563)
        // against a 1536x2048 screen (0.75) gives 0.75 / 0.563 - 1 ≈ 0.33.
        float extraWidthRate = 1f / GetScreenSizeRate(basisScreenSize, false) - 1f;
        // Taller screens give a negative value, which is clamped to 0 so they keep the basis
        // position.
        extraWidthRate = Mathf.Max(extraWidthRate, 0f);
        
        Vector2 anchoredPosition = _rectTransform.anchoredPosition;
        Vector2 baisisPos = _baisisPos;
        Vector2 moveDistance = _moveDistance;
        
        if (IsIpad())
        {
            baisisPos = _iPadBaisisPos;
            // On iPad the position is fixed at _iPadBaisisPos whatever the aspect.
            moveDistance = Vector3.zero;
        }
        
        // Offset is linear in extraWidthRate: with 0.33 and a move of (0, 100), the element sits 33 above
        // its basis.
        anchoredPosition.x = baisisPos.x + moveDistance.x * extraWidthRate;
        anchoredPosition.y = baisisPos.y + moveDistance.y * extraWidthRate;
        _rectTransform.anchoredPosition = anchoredPosition;
    }
}
