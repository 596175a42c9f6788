// Stand-in for Unity-Chan's SpringManager (asset package, not available here): holds the spring bones it would drive.
using UnityEngine;

namespace UnityChan
{
    public class SpringManager : MonoBehaviour
    {
        public SpringBone[] springBones = new SpringBone[0];
    }
}
