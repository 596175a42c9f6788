/*
 * Turntable that horizontal drags rotate about y at 0.25 degrees per drag unit through
 * MoveRotation. The first collision while _ceiling is hidden shows it 0.2 s later.
 */
using UnityEngine;

public class SwipeRotationGimmick : GimmickBase
{
    [SerializeField] private GameObject _ceiling;

    private bool _isCollidedSomen;

    protected override void Start()
    {
        base.Start();
        // The center of mass is set to the local origin so the body pivots about its own position.
        _rigidbody.centerOfMass = Vector3.zero;
    }

    protected override void OnDrag(Vector2 delta)
    {
        if(!GameManager.Instance.IsPlayingGame) return;

        Vector3 angle = transform.rotation.eulerAngles;
        // A drag to the right turns it negatively; e.g. delta.x 8 subtracts 2 degrees.
        angle.y -= 0.25f * delta.x;

        _rigidbody.MoveRotation(Quaternion.Euler(angle));
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(_ceiling == null || _isCollidedSomen) return;
        if(_ceiling.activeSelf) return;

        _isCollidedSomen = true;
        StartCoroutine(this.DelayMethod(0.2f, () =>
        {
            _ceiling.SetActive(true);
        }));
    }
}
