// Stand-in for UnityEngine.RectTransform (Unity engine, not available here): a Transform with a size and pivot, anchored at its parent's centre (no stretching anchors).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        private Vector2 _sizeDelta = new Vector2(100f, 100f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        private RectTransform()
        {
        }

        // The rect in local space, around the pivot.
        public Rect rect
        {
            get { return new Rect(-_pivot.x * _sizeDelta.x, -_pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y); }
        }

        // The pivot's offset from the anchor, the centre of the parent's rect (the parent's origin if it has none).
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorPoint(); }
            set
            {
                Vector2 anchor = AnchorPoint();
                localPosition = new Vector3(anchor.x + value.x, anchor.y + value.y, localPosition.z);
            }
        }

        private Vector2 AnchorPoint()
        {
            RectTransform parentRect = parent as RectTransform;
            return (object)parentRect == null ? Vector2.zero : parentRect.rect.center;
        }
    }
}
