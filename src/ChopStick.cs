/*
 * A pressable gimmick whose two halves swing shut to grab the somen and carry it away. On press it
 * uses the horizontal gap to the somen to decide whether the grab can succeed, and switches
 * colliders to match. On a catch, Update waits until the somen passes under the sticks, then
 * parents it and holds it still. The up and right tweens then run in turn through FinishedToUp and
 * FinishedToRight, which let it go. On a miss the halves just close to 21 degrees.
 */
using UnityEngine;

public class ChopStick : GimmickBase
{
	[SerializeField]
	private GameObject _left;
	[SerializeField]
	private GameObject _right;
	[SerializeField]
	private GameObject _leftWallCollider;
	[SerializeField]
	private GameObject _rightWallCollider;

	[SerializeField]
	private TweenPosition _tweenToUp;
	[SerializeField]
	private TweenPosition _tweenToRight;

	private float _angle = 0.0f;

	private GameObject _somen;
	private bool _isPressed;
	private bool _isClosed;
	private bool _isCatched;

	protected override void Start()
	{
		base.Start();
		_somen = Somen.Instance.gameObject;
	}

	protected override void OnPress(bool isDown)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		if (!_isPressed && isDown)
		{
			_isPressed = true;
			float distance = transform.position.x - _somen.transform.position.x;

			// A catch needs the somen between 0.2 behind and 1 ahead of the sticks along x; a gap
			// of 0.5 catches, while a gap of 1.2 or −0.3 misses.
			_isCatched = (distance <= 1) && (distance > -0.2f);
			Debug.Log(distance + " : " + _isCatched);

			_left.GetComponent<Collider>().enabled = !_isCatched;
			_leftWallCollider.SetActive(_isCatched);
			_rightWallCollider.SetActive(_isCatched);
		}
	}

	public void FinishedToUp()
	{
		_tweenToRight.enabled = true;
	}

	public void FinishedToRight()
	{
		_left.GetComponent<TweenRotation>().enabled = true;
		_right.GetComponent<TweenRotation>().enabled = true;
		_somen.transform.SetParent(transform.root);
		_somen.GetComponent<Rigidbody>().isKinematic = false;
	}

	protected override void Update()
	{
		base.Update();

		if (_isCatched)
		{
			float distance = transform.position.x - _somen.transform.position.x;

			// Once the gap shrinks to 0.05 or less, the somen is snapped onto the sticks and made
			// kinematic so physics stops moving it.
			if (distance <= 0.05f)
			{
				_somen.transform.SetParent(transform);
				_somen.transform.localPosition = Vector3.zero;
				_somen.GetComponent<Rigidbody>().isKinematic = true;
				_left.transform.SetLocalEulerAngleX(12);
				_right.transform.SetLocalEulerAngleX(-12);

				_isClosed = true;
				_isCatched = false;

				_tweenToUp.enabled = true;
			}
		}

		if (!_isPressed)
			return;

		if (_isClosed)
			return;

		// At 300 degrees per second, a miss reaches the 21-degree limit in 0.07 seconds.
		_angle += (Time.deltaTime * 300);

		// While a catch is still pending, the halves stop at 12 degrees, the same angle they are
		// set to when the somen is snapped on.
		if (_isCatched && _angle >= 12)
		{
			_angle = 12;
			_isClosed = true;
		}
		else if (_angle >= 21)
		{
			_angle = 21;
			_isClosed = true;
		}
		_left.transform.SetLocalEulerAngleX(_angle);
		_right.transform.SetLocalEulerAngleX(-_angle);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != (int)LayerType.Scene)
			return;

		// Only after a missed press does touching a scene-layer object hand the halves over to
		// physics: the body collider turns off and both halves become non-kinematic.
		if (_isCatched || !_isPressed)
			return;

		GetComponent<Collider>().enabled = false;
		_left.GetComponent<Collider>().enabled = true;
		_right.GetComponent<Collider>().enabled = true;
		_left.GetComponent<Rigidbody>().isKinematic = false;
		_right.GetComponent<Rigidbody>().isKinematic = false;
	}
}
