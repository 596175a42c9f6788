using UnityEngine;
using System.Collections;

public class GestureTrigger : MonoBehaviour {

  [SerializeField] private float _delay;

  private void OnTriggerEnter(Collider other) {
    // Only colliders on layer 10 show the gesture; every other layer is ignored.
    if (other.gameObject.layer != 10) {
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
