/*
 * A floor the player tilts about its z axis by dragging, while it keeps the x rotation it started
 * with; any collision also shows the optional ceiling once.
 */
using UnityEngine;

public class PiercedFloor : GimmickBase
{
    [SerializeField]
    private float _angleLimitMin;
    [SerializeField]
    private float _angleLimitMax;

    private float _initialRotationX;

    [SerializeField]
    private GameObject _ceiling;

    protected override void Start()
    {
        base.Start();

        _initialRotationX = transform.localEulerAngles.x;
    }

    protected override void OnDrag(Vector2 delta)
    {
        if (!GameManager.Instance.IsPlayingGame)
            return;

        // Euler angles read back in the range 0 to 360, so 350 is turned into −10 before clamping;
        // otherwise a small tilt below zero would clamp to the maximum.
        float angle = transform.localEulerAngles.z - (delta.x * 0.1f);
        if (angle > 180)
            angle -= 360;//プラスとマイナスの表記が違わないと処理が奇数になる

        angle = Mathf.Clamp(angle, _angleLimitMin, _angleLimitMax);
        _rigidbody.MoveRotation(Quaternion.Euler(_initialRotationX, 0, angle));
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (_ceiling == null)
            return;

        if (_ceiling.activeSelf)
            return;

        _ceiling.SetActive(true);
    }
}
