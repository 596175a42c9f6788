/*
 * Holds the somen between two bars that the player pinches apart. On collision the somen is
 * snapped to the gimmick's origin and made kinematic. Update then moves it by _somenSpeed each
 * frame while its local y is above STOP_POS_Y. Pinching sets the bar spread and the somen's depth
 * together, and the somen is released to physics once it reaches FALL_POS_Y. Entering a trigger
 * also releases it, with a push along −z.
 */
using UnityEngine;

public class OpeningAndClosingBars : GimmickBase
{
	[SerializeField]
	private GameObject _left;
	[SerializeField]
	private GameObject _right;

	[SerializeField]
	private Vector3 _somenSpeed = Vector3.zero;

	private GameObject _somen;

	private const float STOP_POS_Y = -0.2f;
	private const float FALL_POS_Y = -0.3f;

	private float _posX = 0.2f;

	private bool _isCollidedSomen;

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();

		if (_somen == null)
			return;

		if (_somen.transform.localPosition.y <= STOP_POS_Y)
			return;

		_somen.transform.localPosition += _somenSpeed;
	}

	protected override void OnPinch(float delta)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		if (_somen == null)
			return;

		float min = 0.05f;
		float max = 0.65f;
		_posX = Mathf.Clamp(_posX + delta * 0.01f, min, max);

		_left.transform.SetLocalPositionX(_posX);
		_right.transform.SetLocalPositionX(-_posX);

		// Bar spread maps linearly to depth: at _posX 0.35 the ratio is (0.35 − 0.05) / 0.6 = 0.5,
		// so the somen sits at y −0.15. Only the full spread of 0.65 reaches −0.3 and drops it.
		float add = (_posX - min) / (max - min);

		float posY = add * FALL_POS_Y;

		_somen.transform.SetLocalPositionY(posY);

		if (posY <= FALL_POS_Y)
		{
			_somen.transform.SetParent(transform.root);
			_somen.GetComponent<Rigidbody>().isKinematic = false;
			_somen = null;
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (_somen != null)
			return;

		if (_isCollidedSomen)
			return;

		_isCollidedSomen = true;
		_somen = collision.gameObject;
		_somen.transform.SetParent(transform);
		_somen.transform.localPosition = Vector3.zero;
		_somen.transform.localRotation = Quaternion.identity;
		_somen.GetComponent<Rigidbody>().velocity = Vector3.zero;
		_somen.GetComponent<Rigidbody>().isKinematic = true;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (_somen == null)
			return;

		_somen.transform.SetParent(transform.root);
		_somen.GetComponent<Rigidbody>().isKinematic = false;
		_somen.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -3);
		_somen = null;
	}
}
