using UnityEngine;

public class LimitWall : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		// Only colliders on layer 10 end the game; anything else is ignored.
		if(other.gameObject.layer != 10) {
			return;
		}
		// ゲーム終了
		GameManager.Instance.End(false);
	}
}
