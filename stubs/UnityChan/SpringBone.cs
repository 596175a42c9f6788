// Stand-in for Unity-Chan's SpringBone (asset package, not available here): holds the external force on the bone; no spring simulation.
using UnityEngine;

namespace UnityChan
{
    public class SpringBone : MonoBehaviour
    {
        public Vector3 springForce = new Vector3(0f, -0.0001f, 0f);
    }
}
