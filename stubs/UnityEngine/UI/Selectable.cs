// Stand-in for UnityEngine.UI.Selectable (Unity engine, not available here): interactable flag and state colors; no navigation or tint transitions.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool _interactable = true;
        private ColorBlock _colors = ColorBlock.defaultColorBlock;

        protected Selectable()
        {
        }

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public ColorBlock colors
        {
            get { return _colors; }
            set { _colors = value; }
        }

        public virtual bool IsInteractable()
        {
            return _interactable;
        }
    }
}
