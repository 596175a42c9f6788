/*
 * Goal that climbs in steps. It alternates Rise and Advance legs, and once _riseNum rises are done
 * it falls back toward its start and the cycle repeats. BeginMove sets the next leg's endpoints
 * and duration from _state. Move interpolates linearly over that duration, and when the leg ends
 * it picks the next state and calls BeginMove again. Awake records the start position and begins
 * the first Rise.
 */
using UnityEngine;

public class BasketGoalHard : BasketGoal
{
    private Rigidbody _rigidbody;

    private enum State
    {
        Rise = 0,
        Advance = 1,
        Fall = 2,
    }

    [SerializeField] private State _state;

    private Vector3 _initialPosition;
    private Vector3 _positionBefore;
    private Vector3 _positionAfter;

    private float _moveTime;
    private float _moveLimit;

    [SerializeField] private Vector3 _riseDistance;
    [SerializeField] private int _riseNum;
    private int _riseCount;
    [SerializeField] private float _riseTime;
    [SerializeField] private float _advanceTime;
    [SerializeField] private float _fallTime;

    private void Awake()
    {
        _initialPosition = transform.position;
        _rigidbody = GetComponent<Rigidbody>();
        _state = State.Rise;
        BeginMove();
    }

    private void BeginMove()
    {
        _positionBefore = transform.position;

        if(_state == State.Rise)
        {
            // The count goes up at the start of each rise; with _riseNum 3, the end of the third
            // rise leads to Fall instead of Advance.
            ++_riseCount;

            _positionAfter = _positionBefore + _riseDistance;
            _moveLimit = _riseTime;
        }
        else if(_state == State.Advance)
        {
            // Advance moves back along z by the rise's z part, keeping the height gained from the
            // rise.
            _positionAfter = _positionBefore;
            _positionAfter.z -= _riseDistance.z;
            _moveLimit = _advanceTime;
        }
        else if(_state == State.Fall)
        {
            // Fall targets the start offset by the rise's z. The Advance that follows removes that
            // offset, so the goal ends exactly at its start.
            _positionAfter = _initialPosition;
            _positionAfter.z += _riseDistance.z;
            _riseCount = 0;
            _moveLimit = _fallTime;
        }

        _moveTime = 0;
    }

    protected override void Move()
    {
        // Elapsed time is capped at _moveLimit so that rate ends at exactly 1 and the equality
        // check below fires; e.g. with _riseTime 2 and 0.5 s elapsed, rate is 0.25.
        _moveTime = Mathf.Min(_moveTime + Time.deltaTime, _moveLimit);

        float rate = _moveTime / _moveLimit;

        Vector3 position = (_positionBefore * (1.0f - rate) + _positionAfter * rate);
        _rigidbody.MovePosition(position);

        if(_moveTime != _moveLimit) return;

        if(_state == State.Rise)
        {
            if(_riseCount == _riseNum)
            {
                _state = State.Fall;
            }
            else
            {
                _state = State.Advance;
            }
        }
        else if(_state == State.Fall)
        {
            _state = State.Advance;
        }
        else if(_state == State.Advance)
        {
            _state = State.Rise;
        }

        BeginMove();
    }
}
