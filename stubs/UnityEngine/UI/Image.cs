// Stand-in for UnityEngine.UI.Image (Unity engine, not available here): a Graphic showing a sprite as its quad.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private Sprite _sprite;

        protected Image()
        {
        }

        public Sprite sprite
        {
            get { return _sprite; }
            set
            {
                if (ReferenceEquals(_sprite, value))
                {
                    return;
                }
                _sprite = value;
                SetVerticesDirty();
            }
        }
    }
}
