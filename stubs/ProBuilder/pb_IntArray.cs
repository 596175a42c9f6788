// Stand-in for ProBuilder's pb_IntArray (store package, not available here): a group of vertex indices (e.g. those sharing a position).
using System;

namespace ProBuilder2.Common
{
    [Serializable]
    public class pb_IntArray
    {
        public int[] array;

        public pb_IntArray(int[] array)
        {
            this.array = array;
        }
    }
}
