/*
 * Rotates this transform by the serialized Euler angles and passes its matrix to the galaxy
 * material, on Awake and after inspector edits.
 */
using UnityEngine;

public class GalaxyBoxUpdater : MonoBehaviour {

  [SerializeField] Material _galaxyBox;
  [SerializeField] Vector3 _rotation;

  private void Awake() {
    UpdateGalaxyBox();
  }

  private void OnValidate() {
    UpdateGalaxyBox();
  }

  private void UpdateGalaxyBox() {
    transform.rotation = Quaternion.Euler(_rotation);
    _galaxyBox.SetMatrix("_RotationMatrix", transform.localToWorldMatrix);
  }

}
