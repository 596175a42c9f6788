// Stand-in for UnityEngine.Collider (Unity engine, not available here): enabled, trigger flag, material and world bounds; no contacts (the host sends them).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }

        // A shapeless collider is a point at its object's position.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
