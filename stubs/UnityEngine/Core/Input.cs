// Stand-in for UnityEngine.Input (Unity engine, not available here): pointer and touches that the host sets for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Host-set pointer and fingers take effect when BeginFrame runs, which derives press and
    /// release edges and touch phases by finger id. Only button 0 can ever be pressed, unlike
    /// Unity, and touches never move or press the mouse pointer, whereas Unity by default simulates
    /// mouse input from touches.
    /// </summary>
    public static class Input
    {
        private static Vector2 _nextPointer;
        private static bool _nextPressed;
        private static Vector2[] _nextTouches = new Vector2[0];
        private static Vector2 _pointer;
        private static bool _pressed;
        private static bool _down;
        private static bool _up;
        private static List<Touch> _touches = new List<Touch>();

        public static Vector3 mousePosition { get { return _pointer; } }
        public static int touchCount { get { return _touches.Count; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _pressed;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _up;
        }

        public static Touch GetTouch(int index)
        {
            return _touches[index];
        }

        // Host side: the pointer (button 0) from the next frame on.
        public static void SetPointer(Vector2 position, bool pressed)
        {
            _nextPointer = position;
            _nextPressed = pressed;
        }

        // Host side: the fingers down from the next frame on (finger id = index); no arguments lifts them all.
        public static void SetTouches(params Vector2[] positions)
        {
            _nextTouches = positions == null ? new Vector2[0] : (Vector2[])positions.Clone();
        }

        internal static void BeginFrame()
        {
            _down = _nextPressed && !_pressed;
            _up = !_nextPressed && _pressed;
            _pressed = _nextPressed;
            _pointer = _nextPointer;

            var touches = new List<Touch>();
            for (int i = 0; i < _nextTouches.Length; i++)
            {
                var position = _nextTouches[i];
                int last = _touches.FindIndex(t => t.fingerId == i && t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
                if (last < 0)
                {
                    touches.Add(new Touch(i, position, Vector2.zero, TouchPhase.Began));
                    continue;
                }
                var delta = position - _touches[last].position;
                touches.Add(new Touch(i, position, delta, delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved));
            }
            // A finger lifted shows as Ended for one frame at its last position.
            foreach (var touch in _touches)
            {
                if (touch.fingerId >= _nextTouches.Length && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                {
                    touches.Add(new Touch(touch.fingerId, touch.position, Vector2.zero, TouchPhase.Ended));
                }
            }
            _touches = touches;
        }

        internal static void Reset()
        {
            _nextPointer = _pointer = Vector2.zero;
            _nextPressed = _pressed = _down = _up = false;
            _nextTouches = new Vector2[0];
            _touches = new List<Touch>();
        }
    }
}
