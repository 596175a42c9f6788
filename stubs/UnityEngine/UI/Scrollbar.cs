// Stand-in for UnityEngine.UI.Scrollbar (Unity engine, not available here): a size kept within 0..1.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        private float _size = 0.2f;

        protected Scrollbar()
        {
        }

        public float size
        {
            get { return _size; }
            set { _size = Mathf.Clamp01(value); }
        }
    }
}
