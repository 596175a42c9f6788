// Stand-in for UnityEngine.ForceMode (Unity engine, not available here): how Rigidbody.AddForce reads its vector.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }
}
