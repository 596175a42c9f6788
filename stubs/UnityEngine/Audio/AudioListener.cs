// Stand-in for UnityEngine.AudioListener (Unity engine, not available here): marks the hearing object; nothing is heard.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
