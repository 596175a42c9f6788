/*
 * Plate that travels back and forth between its start and start plus _moveDistance, with smoothed
 * motion. If something collides with it while in Move, the plate captures it and carries it to
 * _carryPostion over _carryTime. It then flips 5 degrees per frame about z until upside down,
 * releases the object at -180 degrees and stops. Every timed leg runs through Move, which counts
 * _moveLimit down and calls a state-specific callback at zero.
 */
using UnityEngine;

public class MovePlate : MonoBehaviour
{
    private enum State
    {
        Move = 0,
        Carry = 1,
        Invert = 2,
        Stop = 3
    }

    private GameObject _somen;
    private Rigidbody _rigidbody;
    [SerializeField] private float _moveTime;
    [SerializeField] private float _carryTime;
    private float _moveLimit;

    private State _state;

    [SerializeField] private Vector3 _moveDistance = Vector3.zero;

    private Vector3 _startPostion = Vector3.zero;
    private Vector3 _goalPostion = Vector3.zero;

    [SerializeField] private Vector3 _carryPostion = Vector3.zero;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        // _moveLimit is the time left in the current leg and counts down to zero.
        _moveLimit = _moveTime;
        _startPostion = transform.position;
        _goalPostion = _startPostion + _moveDistance;
    }

    void Update ()
    {
        if(_state == State.Move)
        {
            // At the end of a leg, swapping start and goal reverses the direction, and the timer
            // is refilled.
            System.Action callback = () =>
            {
                _moveLimit = _moveTime;

                Vector3 temp = _goalPostion;
                _goalPostion = _startPostion;
                _startPostion = temp;
            };

            Move(callback);
        }
        else if(_state == State.Carry)
        {
            System.Action callback = () =>
            {
                // The object is made kinematic and parented to the plate so that it turns with it
                // during Invert.
                _somen.GetComponent<Rigidbody>().isKinematic = true;
                _somen.transform.SetParent(transform);

                _state = State.Invert;
            };

            Move(callback);
        }
        else if(_state == State.Invert)
        {
            Invert();
        }
    }

    private void Move(System.Action callback)
    {
        _moveLimit = Mathf.Max(_moveLimit - Time.deltaTime, 0f);
        // rate falls from 1 to 0, so 1 - rate is progress; e.g. 0.5 s left of 2 s gives 0.75
        // before smoothing.
        float rate = _moveLimit / _moveTime;
        Vector3 position = VectorCalculator.SmoothStep(_startPostion, _goalPostion, 1f - rate);
        _rigidbody.MovePosition(position);

        // Max(..., 0) makes the countdown land on exactly 0, so the callback fires at the end of
        // the leg.
        if(_moveLimit == 0f)
        {
            callback();
        }
    }

    private void Invert()
    {
        // The angle is read in -180..180 form so that the 5 degree steps move steadily toward
        // -180.
        float angle = transform.localRotation.eulerAngles.z;

        if(angle > 180) angle -= 360;

        angle = System.Math.Max(angle - 5, -180);
        transform.SetLocalEulerAngleZ(angle);

        // From 0 this takes 36 steps. Physics is restored and the object is detached to the scene
        // root.
        if(angle == -180)
        {
            _state = State.Stop;
            _somen.GetComponent<Rigidbody>().isKinematic = false;
            _somen.transform.SetParent(transform.root);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // An object is captured only while the plate is moving freely and holds nothing. _moveTime
        // is overwritten with _carryTime here.
        if(_state != State.Move || _somen != null) return;

        _somen = collision.gameObject;
        _somen.GetComponent<Rigidbody>().velocity = Vector3.zero;
        _state = State.Carry;
        _moveTime = _carryTime;
        _moveLimit = _moveTime;
        _startPostion = transform.position;

        // Setting localPosition and then reading position converts _carryPostion into a
        // world-space goal; the Rigidbody then moves there from the recorded start.
        transform.localPosition = _carryPostion;
        _goalPostion = transform.position;
    }
}
