using UnityEngine;
using System.Collections;

public class GestureTrigger : MonoBehaviour {

  [SerializeField] private float _delay;

  private void OnTriggerEnter(Collider other) {
    // Only colliders on the Scene layer show the gesture; every other layer is ignored.
    if (other.gameObject.layer != (int)LayerType.Scene) {
      return;
    }
    StartCoroutine(ShowGesture());
  }

  private IEnumerator ShowGesture() {
    GameManager.Instance.IsPlayingGame = false;
    yield return new WaitForSeconds(_delay);
    HelpGestureController.Instance.ShowGesture();
  }
  
}
