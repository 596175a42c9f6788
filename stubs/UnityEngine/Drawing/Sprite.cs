// Stand-in for UnityEngine.Sprite (Unity engine, not available here): a named image asset, never drawn.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
