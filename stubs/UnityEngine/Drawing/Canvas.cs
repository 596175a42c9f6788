// Stand-in for UnityEngine.Canvas (Unity engine, not available here): an on/off UI root.

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
