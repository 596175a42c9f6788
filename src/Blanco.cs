/*
 * Swing launcher. The first colliding somen is caught and parented to the seat (_base), and the
 * wall is hidden. A vertical drag tilts the seat back up to 80 degrees. When the drag ends, Update
 * tweens the seat to the mirrored angle and, 0.15 s later, ShotSomen releases the somen with a
 * force scaled by how far the seat was pulled back.
 */
using UnityEngine;

public class Blanco : GimmickBase
{
    [SerializeField] private GameObject _base;
    [SerializeField] private GameObject _wall;

	[SerializeField] private Vector3 _forceBase = new Vector3(0f, 100f, 125f);
    private GameObject _somen;
    private bool _isPulling;
    private bool _isCollidedSomen;

    /// <summary>
    /// Maps Unity's 0..360 reading to -180..180, so a backward tilt reads as negative.
    /// </summary>
    private float _baseAngle
    {
        get
        {
            float angle = _base.transform.localEulerAngles.x;

            if(angle > 180)
            {
                angle -= 360;
            }

            return angle;
        }
    }

    private float _forceRate = 0f;

    protected override void Start()
    {
        base.Start();
    }

    private bool isDragHori;

    protected override void OnDrag(Vector2 delta)
    {
        if(!GameManager.Instance.IsPlayingGame) return;
        if(_somen == null) return;

        // If a drag moves more than 5 units horizontally before any pull has begun, it is flagged
        // and ignored. If the flag is still set when the drag ends, Update drops the pull without
        // shooting.
        if(Mathf.Abs(delta.x) > 5f && !_isPulling){
            isDragHori = true;
            return;
        }

        // A kinematic somen rides the rotating seat instead of being pushed by physics.
        _somen.GetComponent<Rigidbody>().isKinematic = true;

        float x = _baseAngle + delta.y * 0.5f;
        // Each drag unit adds half a degree, so +10 adds 5 degrees; the seat stays between -80 and
        // 0.
        x = Mathf.Clamp(x, -80f, 0f);
        _base.transform.SetLocalEulerAngleX(x);

        _isPulling = true;
        isDragHori = false;
    }

    private void ShotSomen()
    {
        // Reparenting to the root detaches the somen from the seat before physics takes over
        // again.
        _somen.transform.SetParent(transform.root);
        _somen.GetComponent<Rigidbody>().isKinematic = false;
        _somen.GetComponent<Rigidbody>().AddForce(_forceBase * _forceRate);
        _somen = null;

        // Child colliders are off for 0.5 s so that the seat does not collide with the somen as it
        // leaves.
        Collider[] colliders = transform.GetComponentsInChildren<Collider>();
        foreach(Collider collider in colliders)
        {
            collider.enabled = false;
        }

        StartCoroutine(this.DelayMethod(0.5f, () =>
        {
            foreach(Collider collider in transform.GetComponentsInChildren<Collider>())
            {
                collider.enabled = true;
            }
        }));
    }

    protected override void Update()
    {
        base.Update();

        if(_isPulling && !TouchEventHandler.Instance.IsDragging)
        {
            if(isDragHori){
                isDragHori = false;
                _isPulling = false;
                return;
            }

            _isPulling = false;

            TweenRotation tweenRotation = _base.GetComponent<TweenRotation>();
            tweenRotation.from = new Vector3(_baseAngle, 0f, 0f);
            tweenRotation.to = new Vector3(-_baseAngle, 0f, 0f);
            // The seat swings to the mirrored angle, e.g. from -60 to +60, as the release motion.
            tweenRotation.PlayForward();

            _forceRate = Mathf.Max(0.2f, Mathf.Abs(_baseAngle) / 80);
            // Any rate above 0.5 is pulled toward 0.7 at a fifth of its distance; e.g. 80 degrees
            // gives 1.0, which becomes 0.76, and 48 degrees gives 0.6, which becomes 0.68.
            if(_forceRate > 0.7f || (0.7f - _forceRate) < 0.2f)
            {
                _forceRate = 0.7f + (_forceRate - 0.7f) * 0.2f;
            }

            StartCoroutine(this.DelayMethod(0.15f, ShotSomen));
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Capture is one-shot: after the first collision, _isCollidedSomen blocks every later one,
        // even after the somen has been shot.
        if(_somen != null || _isCollidedSomen) return;
        _isCollidedSomen = true;

        _somen = collision.gameObject;
        // The velocity is zeroed so the somen comes to rest on the seat.
        _somen.GetComponent<Rigidbody>().velocity = Vector3.zero;
        _somen.transform.SetParent(_base.transform);
        _wall.SetActive(false);
    }
}
