// Stand-in for UnityEngine.Collision (Unity engine, not available here): a contact the host reports with OnCollisionEnter.
namespace UnityEngine
{
    public class Collision
    {
        public Collision(GameObject gameObject, Vector3 impulse)
        {
            this.gameObject = gameObject;
            this.impulse = impulse;
        }

        public GameObject gameObject { get; private set; }
        public Vector3 impulse { get; private set; }
    }
}
