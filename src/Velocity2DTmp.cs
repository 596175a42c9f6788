/*
 * Snapshots a Rigidbody2D's linear and angular velocity when Set is called. The values stay fixed
 * until the next Set.
 */
using UnityEngine;

public class Velocity2DTmp : MonoBehaviour
{
    float _angularVelocity;
    Vector2 _velocity;

    public float AngularVelocity
    {
        get { return _angularVelocity; }
    }

    public Vector2 Velocity
    {
        get { return _velocity; }
    }

    public void Set(Rigidbody2D rigidbody2D)
    {
        _angularVelocity = rigidbody2D.angularVelocity;
        _velocity = rigidbody2D.velocity;
    }
}
