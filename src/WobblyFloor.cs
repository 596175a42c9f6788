/*
 * A floor whose spin about x grows by 0.025 per unit of vertical drag. Once its local z passes
 * _stopPostionZ, its velocity is zeroed every frame from then on.
 */
using UnityEngine;

public class WobblyFloor : GimmickBase
{
	[SerializeField]
	private float _stopPostionZ;

	private bool _isMoving = true;

	protected override void OnDrag(Vector2 delta)
	{
		if (!GameManager.Instance.IsPlayingGame)
			return;

		Vector3 add = _rigidbody.angularVelocity;
		add.x += delta.y * 0.025f;

		_rigidbody.angularVelocity = add;
	}

	protected override void Update()
	{
		base.Update();

		if (_isMoving)
		{
			if (transform.localPosition.z > _stopPostionZ)
			{
				_isMoving = false;
			}
		}

		if (!_isMoving)
		{
			_rigidbody.velocity = Vector3.zero;
		}
	}
}
