// Stand-in for UnityEngine.YieldInstruction (Unity engine, not available here): base of the values a coroutine yields to wait.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
