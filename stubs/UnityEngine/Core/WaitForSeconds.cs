// Stand-in for UnityEngine.WaitForSeconds (Unity engine, not available here): resumes a coroutine after that much scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }

        internal float Seconds { get; }
    }
}
