// Stand-in for UnityEngine.JointSpring (Unity engine, not available here): spring settings of a joint, a value type.
namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }
}
