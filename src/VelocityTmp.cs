/*
 * Snapshots a 3D Rigidbody's linear and angular velocity when Set is called. The values stay fixed
 * until the next Set.
 */
using UnityEngine;

public class VelocityTmp : MonoBehaviour
{
    Vector3 _angularVelocity;
    Vector3 _velocity;

    public Vector3 AngularVelocity
    {
        get { return _angularVelocity; }
    }

    public Vector3 Velocity
    {
        get { return _velocity; }
    }

    public void Set(Rigidbody rigidbody)
    {
        _angularVelocity = rigidbody.angularVelocity;
        _velocity = rigidbody.velocity;
    }
}
