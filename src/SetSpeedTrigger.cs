/*
 * When the first Scene-layer object enters, sets its Rigidbody's velocity to _velocity and then
 * disables this trigger's own collider, so the trigger fires once.
 */
using UnityEngine;

public class SetSpeedTrigger : MonoBehaviour
{
    [SerializeField] private Vector3 _velocity;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer != (int)LayerType.Scene) return;

        other.gameObject.GetComponentInFamily<Rigidbody>().velocity = _velocity;
        GetComponent<Collider>().enabled = false;
    }
}
