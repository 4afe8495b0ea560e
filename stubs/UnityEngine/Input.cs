// Part of the plain stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static readonly List<(KeyCode key, bool down)> _pending = new List<(KeyCode, bool)>();
        private static Vector3? _pendingMouse;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode key) => _held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => _up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        internal static void Pend(KeyCode key, bool down) => _pending.Add((key, down));

        internal static void PendMouse(Vector3 position) => _pendingMouse = position;

        internal static void ApplyPending()
        {
            foreach (var (key, down) in _pending)
            {
                if (down && _held.Add(key))
                {
                    _down.Add(key);
                }
                else if (!down && _held.Remove(key))
                {
                    _up.Add(key);
                }
            }
            _pending.Clear();
            if (_pendingMouse.HasValue)
            {
                mousePosition = _pendingMouse.Value;
                _pendingMouse = null;
            }
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _up.Clear();
        }

        internal static void Reset()
        {
            _held.Clear();
            EndFrame();
            _pending.Clear();
            _pendingMouse = null;
            mousePosition = Vector3.zero;
        }
    }
}
