// Stand-in for UnityEngine.UI.BaseMeshEffect (Unity engine, not available here): a mesh modifier run by its Graphic's rebuild.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's class also implements IMeshModifier and marks vertices dirty in
    /// OnDidApplyAnimationProperties; this stub does neither.
    /// </summary>
    public abstract class BaseMeshEffect : UIBehaviour
    {
        private Graphic _graphic;

        protected BaseMeshEffect()
        {
        }

        protected Graphic graphic
        {
            get
            {
                if (_graphic == null)
                {
                    _graphic = GetComponent<Graphic>();
                }
                return _graphic;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
        }

        protected override void OnDisable()
        {
            if (graphic != null)
            {
                graphic.SetVerticesDirty();
            }
            base.OnDisable();
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
