using UnityEngine;

public class LimitWall : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		// Only colliders on the Scene layer end the game; anything else is ignored.
		if(other.gameObject.layer != (int)LayerType.Scene) {
			return;
		}
		// ゲーム終了
		GameManager.Instance.End(false);
	}
}
