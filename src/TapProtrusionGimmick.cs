/*
 * Pop-up block. A press launches it upward at 9 units/s, and Update integrates _localGravity.y
 * into its velocity each frame, stopping it at local y 0. While it rises its collider is a
 * trigger. The first Scene-layer object it meets during a jump is stopped, kicked with a fixed
 * force, and has its collider turned off for 1 s.
 */
using UnityEngine;

public class TapProtrusionGimmick : GimmickBase
{
    private Collider _collider;
    private float _velocityY;
    private bool _isTriggerdSomen;
    private bool _isMoving;

    private void Awake()
    {
        _collider = GetComponent<Collider>();
        // The block starts solid and becomes a trigger only for the rising part of a jump.
        _collider.isTrigger = false;
    }

    protected override void OnPress(bool isDown)
    {
        if(!GameManager.Instance.IsPlayingGame) return;

        if(isDown && !_isMoving)
        {
            _isMoving = true;
            _isTriggerdSomen = false;
            // A new jump can start only after landing, because _isMoving stays true until then.
            _velocityY = 9f;
            _collider.isTrigger = true;
        }
    }

    protected override void Update()
    {
        base.Update();

        // Integration runs every frame, even at rest; the ground check below holds the block at y
        // 0 whenever gravity takes it below.
        _velocityY += _localGravity.y * Time.deltaTime;
        Vector3 temp = transform.localPosition;
        temp.y += _velocityY * Time.deltaTime;
        transform.localPosition = temp;

        if(_velocityY < 0f)
        {
            // Once the block starts falling, the collider turns solid again.
            _collider.isTrigger = false;
        }

        if(transform.localPosition.y < 0f)
        {
            transform.SetLocalPositionY(0f);
            _isMoving = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Allows one kick per jump, and only while the block is moving.
        if(_isTriggerdSomen) return;
        if(!_isMoving) return;
        if(other.gameObject.layer != (int)LayerType.Scene) return;


        _isTriggerdSomen = true;

        Rigidbody rigidbody = other.gameObject.GetComponentInFamily<Rigidbody>();
        rigidbody.velocity = Vector3.zero;
        rigidbody.AddForce(new Vector3(0f, 1500f, 400f));

        Collider collider = other.gameObject.GetComponentInFamily<Collider>();
        collider.enabled = false;
        StartCoroutine(this.DelayMethod(1.0f, () =>
        {
            collider.enabled = true;
        }));
    }
}
