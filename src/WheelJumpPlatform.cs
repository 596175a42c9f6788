/*
 * A somen that hits this platform is stopped and parented to it, and a press launches it with the
 * fixed _addForcePower. The collider stays off and new catches are blocked until the platform's
 * tween finishes and its callback clears both.
 */
using UnityEngine;

public class WheelJumpPlatform : GimmickBase
{
	private GameObject _somen;

	[SerializeField]
	private Vector3 _addForcePower;

	private bool _isCollidedSomen;

	protected override void OnPress(bool isDown)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		if (_somen == null)
			return;

		_somen.transform.SetParent(transform.root);
		// Only spin is cleared before the push; the linear velocity was zeroed at the catch.
		_somen.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		_somen.GetComponent<Rigidbody>().AddForce(_addForcePower);
		_somen = null;

		GetComponent<Collider>().enabled = false;

		var tweenPosition = GetComponent<TweenPosition>();
		// EventDelegate.Set replaces earlier callbacks, so repeated presses do not stack them.
		EventDelegate.Set(tweenPosition.onFinished, () => 
		{
			GetComponent<Collider>().enabled = true;
			_isCollidedSomen = false;
		});
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (_somen != null)
			return;

		if (_isCollidedSomen)
			return;

		_isCollidedSomen = true;
		_somen = collision.gameObject;
		_somen.GetComponent<Rigidbody>().velocity = Vector3.zero;

		_somen.transform.SetParent(transform);
	}
}
