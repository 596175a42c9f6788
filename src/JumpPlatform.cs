/*
 * Catches the somen on collision, parents it and launches it when pressed. While the somen is
 * held, Update swings _powerRate back and forth between 0 and 1. The press turns that rate into
 * both the launch force and the height of the platform's own tween. The collider stays off until
 * the tween finishes, so the platform cannot catch again while it is lifting.
 */
using UnityEngine;

public class JumpPlatform : PowerGaugeGimmick
{
	[SerializeField]
	private Vector3 _addForcePower;
	[SerializeField]
	private float _powerRateChangeSpeed;
	[SerializeField]
	private float _attenuationRate = 0.2f;
	[SerializeField]
	private float _currectPowerRate = 0.5f;
	[SerializeField]
	private bool _shouldStopStone = true;

	[SerializeField]
	private bool usePowerBar = true;

	private bool _isCollidedSomen;

	// The tween's end as set in the scene; each press scales its height from this.
	private Vector3 _tweenTo;

	protected override void Start()
	{
		base.Start();
		_powerRate = 0;
		_tweenTo = GetComponent<TweenPosition>().to;
    }

	protected override void OnPress(bool isDown)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		if (_somen == null)
			return;

		// With the default target of 0.5 and attenuation of 0.2, rates strictly between 0.35 and
		// 0.65 snap to 0.5, and 0.9 becomes 0.5 + 0.4 × 0.2 = 0.58. Lower rates are used as they
		// are, but never below 0.2.
		float rate = Mathf.Max(_powerRate, 0.2f);

		if(usePowerBar)
		{
			if ((Mathf.Abs(rate - _currectPowerRate) < 0.15f))
			{
				rate = _currectPowerRate;
			}
			else if (rate > _currectPowerRate)
			{
				rate = _currectPowerRate + ((rate - _currectPowerRate) * _attenuationRate);
			}

			_somen.transform.SetParent(transform.root);
			_somen.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			_somen.GetComponent<Rigidbody>().velocity = Vector3.zero;
			_somen.GetComponent<Rigidbody>().AddForce(_addForcePower * rate);
		}
		else
		{
			_somen.transform.SetParent(transform.root);
			_somen.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			_somen.GetComponent<Rigidbody>().velocity = Vector3.zero;
			_somen.GetComponent<Rigidbody>().AddForce(_addForcePower);
		}

		_somen = null;

		GetComponent<Collider>().enabled = false;

		var tweenPosition = GetComponent<TweenPosition>();
		EventDelegate.Set(tweenPosition.onFinished, () => 
		{
			GetComponent<Collider>().enabled = true;
			_isCollidedSomen = false;
		});

		Vector3 end = _tweenTo;
		// The tween height is scaled by the same rate: with a start y of 0, a scene end y of 2 and
		// a rate of 0.58, the end y is 1.16.
		end.y = tweenPosition.from.y + ((end.y - tweenPosition.from.y) * rate);
		tweenPosition.to = end;

		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
	}

	protected override void Update()
	{
		base.Update();
		
		if (_somen == null)
			return;

		// Runs only while a somen is held. The gauge is not reset after a press, so it resumes
		// from wherever it last stopped.
		_powerRate += _powerRateChangeSpeed * Time.deltaTime;

		// 最小値、最大値を超えないように制限する
		_powerRate = Mathf.Clamp01(_powerRate);

		// 0か1になったら、加算値に-1を掛けて値の増減を反転させる
		if (_powerRate == 0 || _powerRate == 1.0f)
			_powerRateChangeSpeed *= -1;
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (_somen != null)
			return;

		// This stays true from the catch until the tween's finish callback clears it, which blocks
		// a second catch in between.
		if (_isCollidedSomen)
			return;

		_isCollidedSomen = true;
		_somen = collision.gameObject;

		if(_shouldStopStone)
			_somen.GetComponent<Rigidbody>().velocity = Vector3.zero;

		_somen.transform.SetParent(transform);
	}
}
