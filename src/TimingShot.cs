/*
 * Traps a scene-layer object at its first child's position, stopped and upright, and turns its own
 * child collider off. On press it plays its tween and pushes the object with _force.
 */
using UnityEngine;

public class TimingShot : GimmickBase
{
	[SerializeField]
	private Vector3 _force;

	private GameObject _somen;

	protected override void OnPress(bool isDown)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		if (_somen == null)
			return;

		GetComponent<TweenPosition>().PlayForward();
		_somen.GetComponentInFamily<Rigidbody>().AddForce(_force);
		_somen = null;
	}

	protected override void Update()
	{
		base.Update();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != (int)LayerType.Scene)
			return;

		_somen = other.gameObject;
		_somen.GetComponentInFamily<Rigidbody>().velocity = Vector3.zero;
		_somen.transform.position = transform.GetChild(0).position;
        _somen.transform.rotation = Quaternion.identity;

		transform.GetComponentInChildren<Collider>().enabled = false;
	}
}
