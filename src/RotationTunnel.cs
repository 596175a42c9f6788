/*
 * A tunnel the player spins by dragging. Every physics step, anything on the scene layer inside
 * its trigger has one velocity component overwritten with _speed.
 */
using UnityEngine;

public class RotationTunnel : GimmickBase
{
	enum SpeedDirection
	{
		Z,
		X,
	}

	[SerializeField]
	private float _speed;

	[SerializeField]
	private SpeedDirection _speedDirection;

	protected override void Start()
	{
		base.Start();
		// Putting the center of mass at the local origin makes the body turn about its own pivot.
		_rigidbody.centerOfMass = Vector3.zero;
	}

	protected override void OnDrag(Vector2 delta)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		Vector3 angle = Vector3.zero;
		// Turns about its own X axis; Euler angles read back from a quaternion flip past 90 degrees.
		angle.x += 0.5f * delta.x;

		// Multiplying on the right applies the turn in local space, at 0.5 degrees per unit of
		// horizontal drag.
		_rigidbody.MoveRotation(transform.rotation * Quaternion.Euler(angle));
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.layer != (int)LayerType.Scene)
			return;

		Vector3 add = other.gameObject.GetComponentInFamily<Rigidbody>().velocity;
		// Only the chosen axis is replaced; the other two components keep the object's current
		// velocity.
		if (_speedDirection == SpeedDirection.Z)
			add.z = _speed;
		else if (_speedDirection == SpeedDirection.X)
			add.x = _speed;

		other.gameObject.GetComponentInFamily<Rigidbody>().velocity = add;
	}
}
