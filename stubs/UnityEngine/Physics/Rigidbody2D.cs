// Stand-in for UnityEngine.Rigidbody2D (Unity engine, not available here): keeps velocity; no simulation.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
    }
}
