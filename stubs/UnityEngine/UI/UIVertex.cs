// Stand-in for UnityEngine.UIVertex (Unity engine, not available here): one vertex of a UI mesh (color kept as Color).
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color color;
        public Vector2 uv0;

        public static UIVertex simpleVert
        {
            get
            {
                UIVertex vertex = new UIVertex();
                vertex.position = Vector3.zero;
                vertex.normal = Vector3.back;
                vertex.color = Color.white;
                vertex.uv0 = Vector2.zero;
                return vertex;
            }
        }
    }
}
