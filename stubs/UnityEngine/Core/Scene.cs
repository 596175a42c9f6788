// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine, not available here): a loaded scene's handle, name and build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string _name;

        internal Scene(int handle, string name, int buildIndex)
        {
            this.handle = handle;
            _name = name;
            this.buildIndex = buildIndex;
        }

        public int handle { get; }
        public string name { get { return _name ?? string.Empty; } }
        public int buildIndex { get; }
    }
}
