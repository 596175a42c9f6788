// Stand-in for UnityEngine.UI.Graphic (Unity engine, not available here): color, a CPU-side mesh rebuilt from OnPopulateMesh and the mesh effects, and the canvas alpha CrossFadeAlpha tweens.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private Color _color = Color.white;
        private bool _verticesDirty = true;
        private readonly List<UIVertex> _vertices = new List<UIVertex>();

        // Canvas alpha: a fade from _alphaFrom to _alphaTo over _fadeDuration seconds from _fadeStart.
        private float _alphaFrom = 1f;
        private float _alphaTo = 1f;
        private float _fadeStart;
        private float _fadeDuration;
        private bool _fadeUnscaled;

        protected Graphic()
        {
        }

        public virtual Color color
        {
            get { return _color; }
            set
            {
                if (_color.Equals(value))
                {
                    return;
                }
                _color = value;
                SetVerticesDirty();
            }
        }

        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

        // Host side: the mesh (rebuilt first when dirty).
        public List<UIVertex> Vertices
        {
            get
            {
                if (_verticesDirty)
                {
                    Rebuild();
                }
                return _vertices;
            }
        }

        public virtual void SetVerticesDirty()
        {
            _verticesDirty = true;
        }

        // What the canvas does before drawing: OnPopulateMesh, then every enabled mesh effect of the object.
        private void Rebuild()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
            {
                if (effect.enabled)
                {
                    effect.ModifyMesh(vh);
                }
            }
            _vertices.Clear();
            _vertices.AddRange(vh.Vertices);
            _verticesDirty = false;
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            RectTransform rt = rectTransform;
            Rect r = rt != null ? rt.rect : new Rect(-0.5f, -0.5f, 1f, 1f);
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), _color, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax), _color, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMax), _color, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMin), _color, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            float current = GetAlpha();
            // As Unity: same alpha stops the running fade; no time or an inactive object jumps to the end.
            if (current.Equals(alpha) || duration <= 0f || !gameObject.activeInHierarchy)
            {
                SetAlpha(alpha);
                return;
            }
            _alphaFrom = current;
            _alphaTo = alpha;
            _fadeDuration = duration;
            _fadeUnscaled = ignoreTimeScale;
            // Unity's tween takes its first step (this frame's delta) at once.
            _fadeStart = FadeClock() - (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        // Host side: the canvas alpha now (Unity's canvasRenderer.GetAlpha()).
        public float GetAlpha()
        {
            if (_fadeDuration <= 0f)
            {
                return _alphaTo;
            }
            float t = Mathf.Clamp01((FadeClock() - _fadeStart) / _fadeDuration);
            return _alphaFrom + (_alphaTo - _alphaFrom) * t;
        }

        public void SetAlpha(float alpha)
        {
            _alphaFrom = alpha;
            _alphaTo = alpha;
            _fadeDuration = 0f;
        }

        private float FadeClock()
        {
            return _fadeUnscaled ? Time.unscaledTime : Time.time;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetVerticesDirty();
        }

        protected override void OnDisable()
        {
            // The fade is a coroutine in Unity: deactivating the object stops it where it is.
            if (!gameObject.activeInHierarchy)
            {
                SetAlpha(GetAlpha());
            }
            base.OnDisable();
        }
    }
}
