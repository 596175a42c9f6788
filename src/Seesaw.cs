/*
 * A bar tilted by horizontal drags between −10 and 10 degrees about x. A scene-layer object
 * entering the trigger shows the optional ceiling once.
 */
using UnityEngine;

public class Seesaw : GimmickBase
{
	[SerializeField]
	private Rigidbody _barRigidbody;

	[SerializeField]
	private GameObject _ceiling;

	protected override void OnDrag(Vector2 delta)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		float x = AdjustAngle(_barRigidbody.transform.localEulerAngles.x, delta.x, -10, 10);

		_barRigidbody.MoveRotation(Quaternion.Euler(x, 0, 0));
	}

	private float AdjustAngle(float angle, float delta, float min, float max)
	{
		// For example, 355 becomes −5, and a drag of 20 then gives −5 + 2 = −3.
		if (angle > 180)
			angle -= 360;

		return Mathf.Clamp(angle + delta * 0.1f, min, max);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != (int)LayerType.Scene)
			return;

		if (_ceiling == null)
			return;

		if (_ceiling.activeSelf)
			return;

		_ceiling.SetActive(true);
	}
}
