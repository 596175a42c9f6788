/*
 * Tilts about world z toward _angleLimit while the screen is pressed and this gimmick is enabled,
 * and otherwise back toward _initialLimit, in 3 degree steps per frame. IsReachedLimit snaps to
 * the target once within 3 degrees.
 */
using UnityEngine;

public class TappingTiltGimmick : GimmickBase
{
    [SerializeField] private float _angleLimit = -5f;
    [SerializeField] private float _initialLimit = 5f;

    private float _CurrentAngle
    {
        get
        {
            float angle = transform.rotation.eulerAngles.z;
            if(angle > 180) angle -= 360;
            return angle;
        }
    }

    protected override void Update()
    {
        base.Update();

        float limit = _initialLimit;
        if(TouchEventHandler.Instance.IsPressing && _isEnabled)
        {
            limit = _angleLimit;
        }

        if(!IsReachedLimit(limit))
        {
            // Sign picks the direction; e.g. going from 5 toward -5, the angle steps to 2, -1 and
            // -4, and then snaps to -5.
            transform.AddEulerAngleZ(Mathf.Sign(limit - _CurrentAngle) * 3f);
        }
    }

    private bool IsReachedLimit(float targetLimit)
    {
        // Snapping when within 3 degrees keeps the 3 degree steps from overshooting back and forth
        // around the target.
        if(Mathf.Abs(_CurrentAngle - targetLimit) < 3f)
        {
            transform.SetEulerAngleZ(targetLimit);
            return true;
        }

        return false;
    }
}
