// Stand-in for UnityEngine.HingeJoint (Unity engine, not available here): holds its spring settings; no simulation.
namespace UnityEngine
{
    public class HingeJoint : Component
    {
        public bool useSpring { get; set; }
        public JointSpring spring { get; set; }
    }
}
