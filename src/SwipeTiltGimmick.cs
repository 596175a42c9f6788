/*
 * Tilts about x and z following vertical and horizontal drags, at 0.1 degree per drag unit, with
 * each angle clamped to its own bounds: the x field of the limits holds the x bounds and the y
 * field holds the z bounds. _isReverse inverts the drag, and any collision shows the hidden
 * _ceiling.
 */
using UnityEngine;

public class SwipeTiltGimmick : GimmickBase
{
    [SerializeField] private Vector2 _angleLimitMin;
    [SerializeField] private Vector2 _angleLimitMax;
    [SerializeField] private bool _isReverse;
    [SerializeField] private GameObject _ceiling;

    protected override void OnDrag(Vector2 delta)
    {
        if(!GameManager.Instance.IsPlayingGame) return;
        if(_isReverse) delta *= -1f;

        float x = AdjustAngle(transform.localEulerAngles.x, delta.y, _angleLimitMin.x, _angleLimitMax.x);
        float z = AdjustAngle(transform.localEulerAngles.z, -delta.x, _angleLimitMin.y, _angleLimitMax.y);
        _rigidbody.MoveRotation(Quaternion.Euler(x, 0f, z));
    }

    private float AdjustAngle(float angle, float delta, float min, float max)
    {
        // Converts 0..360 to -180..180 before clamping, so 355 becomes -5 and is compared
        // correctly with negative limits.
        if(angle > 180)
        {
            angle -= 360;
        }

        return Mathf.Clamp(angle + delta * 0.1f, min, max);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(_ceiling == null) return;
        if(_ceiling.activeSelf) return;

        _ceiling.SetActive(true);
    }
}
