/*
 * Object flipped by horizontal swipes. Each drag sets a y spin in proportion to the swipe, lasting
 * 0.04 s unless renewed. Once the y angle is within 4 degrees of zero, it snaps to zero and locks.
 * The tip's colliders are then disabled, a frictionless center collider is enabled, and the tip's
 * tweens play. A swipe in the blocked direction on one side snaps the angle to 180 instead;
 * _isReverse chooses which side.
 */
using UnityEngine;

public class SwipeTurnOverGimmick : GimmickBase
{
    [SerializeField] private GameObject _tip;
    [SerializeField] private Collider _centerCollider;
    [SerializeField] private PhysicMaterial _noFrictionFloor;

    [SerializeField] private bool _isReverse;

    private bool _isMoving = true;
    private float _movingLimit;

    protected override void Start()
    {
        base.Start();
        _rigidbody.centerOfMass = Vector3.zero;
    }

    protected override void OnDrag(Vector2 delta)
    {
        if(!GameManager.Instance.IsPlayingGame) return;
        if(!_isMoving) return;

        float angle = transform.localEulerAngles.y;
        if(angle > 180) angle -= 360;

        if(_isReverse)
        {
            // With _isReverse, a rightward drag while the angle is positive resets it to 180
            // instead of spinning.
            if(angle > 0 && delta.x > 0)
            {
                transform.SetLocalEulerAngleY(180f);
                return;
            }
        }
        else
        {
            if(angle < 0 && delta.x < 0)
            {
                transform.SetLocalEulerAngleY(180f);
                return;
            }
        }

        // e.g. a delta.x of 10 gives -2 rad/s about y.
        _rigidbody.angularVelocity = new Vector3(0f, -0.2f * delta.x, 0f);
        _movingLimit = 0.04f;
    }

    protected override void Update()
    {
        base.Update();

        if(!_isMoving)
        {
            _rigidbody.angularVelocity = Vector3.zero;
            return;
        }

        // The spin stops once 0.04 s pass without a new drag.
        _movingLimit = Mathf.Max(0, _movingLimit - Time.deltaTime);
        if(_movingLimit == 0)
        {
            _rigidbody.angularVelocity = Vector3.zero;
        }

        float angle = transform.localEulerAngles.y;
        if(angle > 180) angle -= 360;

        // Beyond 4 degrees of zero it keeps waiting; e.g. 170 or -10 returns here.
        if(Mathf.Abs(angle) > 4) return;

        transform.SetLocalEulerAngleY(0f);
        _isMoving = false;

        _rigidbody.angularVelocity = Vector3.zero;

        // Once locked, the tip no longer collides and the center collider takes over with a
        // no-friction material.
        Collider[] tipColliders = _tip.GetComponentsInChildren<Collider>();
        foreach(Collider collider in tipColliders)
        {
            collider.enabled = false;
        }
        _centerCollider.enabled = true;
        _centerCollider.material = _noFrictionFloor;

        _tip.GetComponent<TweenPosition>().enabled = true;
        _tip.GetComponent<TweenRotation>().enabled = true;
    }
}
