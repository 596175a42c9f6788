// Stand-in for UnityEngine.AudioClip (Unity engine, not available here): a named sound of a known length, no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }
}
