// Stand-in for UnityEngine.Canvas (Unity engine, not available here): an on/off UI root; ForceUpdateCanvases runs the rebuild hook.
using System;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        // UI graphics subscribe to rebuild their dirty meshes here.
        public static event Action willRenderCanvases;

        public static void ForceUpdateCanvases()
        {
            Action handler = willRenderCanvases;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
