/*
 * Goal that loops along a Bezier curve: its 0-to-1 position advances by _moveSpeed each frame and
 * wraps past 1. OnValidate snaps it onto the curve while editing.
 */
using UnityEngine;

public class BasketGoalNormal : BasketGoal
{
    [SerializeField] private BezierCurve _bezierCurve;

    private float _positionRate;
    [SerializeField] private float _moveSpeed = 0.1f;

    private void OnValidate()
    {
        transform.position = _bezierCurve.GetPointAt(_positionRate);
    }

    protected override void Move()
    {
        _positionRate += _moveSpeed;

        if(_positionRate > 1)
        {
            // Subtracting 1 keeps the overshoot; e.g. 0.95 + 0.1 gives 0.05.
            _positionRate -= 1;
        }

        GetComponent<Rigidbody>().MovePosition(_bezierCurve.GetPointAt(_positionRate));
    }
}
