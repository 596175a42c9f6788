/*
 * A hinge-jointed flipper that a stiff spring swings to its open angle while pressed and back to
 * zero when released; right-side flippers mirror the open angle to +90.
 */
using UnityEngine;

public class Flipper : GimmickBase
{
	[SerializeField]
	private bool _isRight;
	private HingeJoint _hingeJoint;

	private float _closeAngle = 0.0f;
	private float _openAngle = -90.0f;

	private bool _isOpened;

	protected override void Start()
	{
		base.Start();
		if (_isRight)
			_openAngle *= -1.0f;

		_hingeJoint = this.gameObject.GetComponent<HingeJoint>();

		_hingeJoint.useSpring = true;
		JointSpring spring = _hingeJoint.spring;
		// A high spring with moderate damping makes the flipper snap to its target angle quickly.
		spring.spring = 8000.0f;
		spring.damper = 500.0f;
		_hingeJoint.spring = spring;

		ChangeState(false);
	}

	protected override void OnPress(bool isDown)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		ChangeState(isDown);
	}

	private void ChangeState(bool isOpen)
	{
		_isOpened = isOpen;

		JointSpring spring = _hingeJoint.spring;
		spring.targetPosition = isOpen ? _openAngle : _closeAngle;
		_hingeJoint.spring = spring;
	}

	private void LateUpdate()
	{
		// Closes a flipper that is still open once _isEnabled turns false.
		if (!_isEnabled && _isOpened)
			ChangeState(false);
	}
}
