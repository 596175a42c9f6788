using System;
using UnityEngine;

/// <summary>
/// Reads the pointer each frame and hands presses, drags and pinches on to the gimmicks.
/// </summary>
public class TouchEventHandler : SingletonMonoBehaviour<TouchEventHandler>
{
    public event Action<bool> onPress = (bool isDown) => { };
    public event Action<Vector2> onDrag = (Vector2 delta) => { };
    public event Action<float> onPinch = (float delta) => { };

    private bool _isPressing;
    private bool _isDragging;
    private Vector2 _lastPosition;
    private float _lastPinchDistance = -1f;

    public bool IsPressing { get { return _isPressing; } }
    public bool IsDragging { get { return _isDragging; } }

    private void Update()
    {
        // Two touches pinch instead of dragging; the first frame only records the distance.
        // A press or release is still seen.
        if(Input.touchCount >= 2)
        {
            var tDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            if(0 <= _lastPinchDistance)
            {
                onPinch(tDistance - _lastPinchDistance);
            }
            _lastPinchDistance = tDistance;
        }
        else
        {
            _lastPinchDistance = -1f;
        }

        Vector2 tPosition = Input.mousePosition;
        if(Input.GetMouseButtonDown(0))
        {
            _isPressing = true;
            onPress(true);
        }
        else if(Input.GetMouseButtonUp(0))
        {
            _isPressing = false;
            _isDragging = false;
            onPress(false);
        }
        else if(Input.touchCount < 2 && Input.GetMouseButton(0) && tPosition != _lastPosition)
        {
            _isDragging = true;
            onDrag(tPosition - _lastPosition);
        }
        _lastPosition = tPosition;
    }
}
