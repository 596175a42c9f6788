// Stand-in for UnityEngine.RaycastHit (Unity engine, not available here): what a raycast found (filled by Physics).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
    }
}
