// Stand-in for UnityEngine.TextureFormat (Unity engine, not available here): pixel layouts of a Texture2D.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }
}
