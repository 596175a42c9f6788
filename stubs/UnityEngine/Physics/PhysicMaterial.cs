// Stand-in for UnityEngine.PhysicMaterial (Unity engine, not available here): a named material asset; friction is not simulated.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public PhysicMaterial()
        {
        }

        public PhysicMaterial(string name)
        {
            this.name = name;
        }
    }
}
