// Stand-in for UnityEngine.UI.Scrollbar (Unity engine, not available here): size and value, each kept within 0..1.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        private float _size = 0.2f;
        private float _value;

        protected Scrollbar()
        {
        }

        public float size
        {
            get { return _size; }
            set { _size = Mathf.Clamp01(value); }
        }

        public float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp01(value); }
        }
    }
}
