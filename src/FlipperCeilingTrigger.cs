/*
 * One-shot trigger: the first scene-layer object to enter shows the hidden ceiling, and the
 * trigger then turns itself off.
 */
using UnityEngine;

public class FlipperCeilingTrigger : MonoBehaviour
{
	[SerializeField]
	private GameObject _ceiling;

	private void Awake()
	{
		_ceiling.SetActive(false);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (_ceiling.activeSelf)
			return;

		if (other.gameObject.layer != (int)LayerType.Scene)
			return;

		_ceiling.SetActive(true);

		gameObject.SetActive(false);
	}
}
