// Stand-in for UnityEngine.Texture (Unity engine, not available here): an image's size.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public int width { get; protected set; }
        public int height { get; protected set; }
    }
}
