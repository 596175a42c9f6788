/*
 * Turns two bridge halves in opposite z directions. The angle sweeps between 0 and _limit at
 * _speed degrees per second and pauses for _waitTime seconds at each end.
 */
using UnityEngine;

public class Bridge : MonoBehaviour
{
    [SerializeField] private GameObject _left;
    [SerializeField] private GameObject _right;
    [SerializeField] private float _speed;
    [SerializeField] private float _limit;
    [SerializeField] private float _waitTime;
    private float _waitLimit;
    private float _angle;

    void Update ()
    {
        if(_waitLimit > 0)
        {
            _waitLimit -= Time.deltaTime;
            return;
        }

        _angle = Mathf.Clamp(_angle + _speed * Time.deltaTime, 0f, _limit);

        // Clamping makes the angle land exactly on an end, which flips the direction and starts
        // the wait.
        if(_angle == _limit || _angle == 0)
        {
            _speed *= -1;
            _waitLimit = _waitTime;
        }

        _left.transform.SetLocalEulerAngleZ(-_angle);
        _right.transform.SetLocalEulerAngleZ(_angle);
    }
}
