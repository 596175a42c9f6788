/*
 * Spring launcher. The first somen that collides is caught and parented to the plate. A vertical
 * drag slides the plate along z between two limits and stretches the spring to match. When the
 * drag ends, Update releases the somen with a force that shrinks as the plate's z nears the
 * maximum. The plate then tweens back, and all child colliders stay off for the tween's duration.
 */
using UnityEngine;

public class PullingFireGimmick : GimmickBase
{
    [SerializeField] private GameObject _plate;
    [SerializeField] private GameObject _spring;

	[SerializeField] private Vector3 _forceBase = new Vector3(0f, 100f, 125f); // ばねの位置に合わせて調整する

    private GameObject _somen;
    private bool _isPulling;
    private bool _isCollidedSomen;

    private const float PLATE_Z_MIN = 1.89f;
    private const float PLATE_Z_MAX = 4.726346f;

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnDrag(Vector2 delta)
    {
        if(!GameManager.Instance.IsPlayingGame) return;
        if(_somen == null) return;

        _somen.GetComponent<Rigidbody>().isKinematic = true;

        // The plate moves 0.02 units of z per drag unit; e.g. a delta.y of 50 moves it 1 unit.
        float z = _plate.transform.localPosition.z + delta.y * 0.02f;
        z = Mathf.Clamp(z, PLATE_Z_MIN, PLATE_Z_MAX);
        _plate.transform.SetLocalPositionZ(z);

        // rate is 0 at PLATE_Z_MIN and 1 at PLATE_Z_MAX, and the spring's z scale is interpolated
        // from 0.2874825 up to 1 by it.
        float rate = (z - PLATE_Z_MIN) / (PLATE_Z_MAX - PLATE_Z_MIN);
        _spring.transform.SetLocalScaleZ(0.2874825f * (1f - rate) + 1f * rate);

        _isPulling = true;
    }

    protected override void Update()
    {
        base.Update();
        // base.Update has already refreshed _isEnabled; the release logic runs only while the game
        // is playing.
        if(!GameManager.Instance.IsPlayingGame) return;

        if(_isPulling && !TouchEventHandler.Instance.IsDragging)
        {
            _isPulling = false;
            _somen.transform.SetParent(transform.root);

            float rate = (_plate.transform.localPosition.z - PLATE_Z_MIN) / (PLATE_Z_MAX - PLATE_Z_MIN);
            // Capping rate at 0.8 keeps the force at no less than a fifth of _forceBase for plate
            // positions within the limits; e.g. the plate at the maximum gives _forceBase * 0.2.
            rate = Mathf.Min(0.8f, rate);
            Vector3 force = _forceBase * (1f - rate);
            _somen.GetComponent<Rigidbody>().isKinematic = false;
            _somen.GetComponent<Rigidbody>().AddForce(force);
            _somen = null;

            // Colliders stay off during the return tween so that the plate and the departing somen
            // do not collide.
            Collider[] colliders = transform.GetComponentsInChildren<Collider>();
            foreach(Collider collider in colliders)
            {
                collider.enabled = false;
            }

            TweenPosition tweenPosition = _plate.GetComponent<TweenPosition>();
            // The tween starts from wherever the plate was released.
            tweenPosition.from = _plate.transform.localPosition;
            tweenPosition.enabled = true;

            StartCoroutine(this.DelayMethod(tweenPosition.duration, () =>
            {
                foreach(Collider collider in transform.GetComponentsInChildren<Collider>())
                {
                    collider.enabled = true;
                }
            }));
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // _isCollidedSomen makes capture one-shot for the lifetime of this gimmick.
        if(_somen != null || _isCollidedSomen) return;
        _isCollidedSomen = true;

        _somen = collision.gameObject;
        _somen.GetComponent<Rigidbody>().velocity = Vector3.zero;
        _somen.transform.SetParent(_plate.transform);
    }
}
