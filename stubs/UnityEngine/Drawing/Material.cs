// Stand-in for UnityEngine.Material (Unity engine, not available here): a named set of shader properties; nothing is shaded.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Matrix4x4> _matrices = new Dictionary<string, Matrix4x4>();

        public Material(string name)
        {
            this.name = name;
        }

        public void SetMatrix(string propertyName, Matrix4x4 matrix)
        {
            _matrices[propertyName] = matrix;
        }

        public Matrix4x4 GetMatrix(string propertyName)
        {
            Matrix4x4 matrix;
            return _matrices.TryGetValue(propertyName, out matrix) ? matrix : Matrix4x4.identity;
        }
    }
}
