/*
 * A launcher that traps the somen in its trigger, runs an oscillating power gauge while holding
 * it, and on press pushes it with _force scaled by the gauge. Its child collider stays off from
 * the capture until the reset coroutine turns it back on and plays the tween in reverse, one
 * second after the shot.
 */
using UnityEngine;
using System.Collections;

public class PowerGaugeShot : PowerGaugeGimmick
{
	[SerializeField]
	private Vector3 _force;
	[SerializeField]
	private float _powerRateChangeSpeed;
	[SerializeField]
	private float _attenuationRate = 0.2f;

	protected override void OnPress(bool isDown)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		if (_somen == null)
			return;

		// The target is fixed at 0.5: rates strictly between 0.35 and 0.65 snap to it, and 0.8
		// becomes 0.5 + 0.3 × 0.2 = 0.56 at the default attenuation. Lower rates pass through,
		// with a floor of 0.2.
		float rate = Mathf.Max(_powerRate, 0.2f);

		if ((Mathf.Abs(rate - 0.5f) < 0.15f))
		{
			rate = 0.5f;
		}
		else if (rate > 0.5f)
		{
			rate = 0.5f + ((rate - 0.5f) * _attenuationRate);
		}

		GetComponent<TweenPosition>().PlayForward();
		_somen.GetComponentInFamily<Rigidbody>().AddForce(_force * rate);
		_somen = null;

		HelpGestureController.Instance.DisableAllGesture();

		StartCoroutine(Reset());
	}

	private IEnumerator Reset() {
		yield return new WaitForSeconds(1.0f);
		transform.GetComponentInChildren<Collider>().enabled = true;
		GetComponent<TweenPosition>().PlayReverse();
	}

	protected override void Update()
	{
		base.Update();
		if (_somen == null)
			return;

		_powerRate += _powerRateChangeSpeed * Time.deltaTime;

		// 最小値、最大値を超えないように制限する
		_powerRate = Mathf.Clamp01(_powerRate);

		// 0か1になったら、加算値に-1を掛けて値の増減を反転させる
		if (_powerRate == 0 || _powerRate == 1.0f)
			_powerRateChangeSpeed *= -1;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != (int)LayerType.Scene)
			return;

		_somen = other.gameObject;
		// The captured object is given a fixed velocity of (−2, −2, 0) rather than being stopped.
		_somen.GetComponentInFamily<Rigidbody>().velocity = new Vector3(-2.0f, -2.0f, 0);

		transform.GetComponentInChildren<Collider>().enabled = false;
	}
}
