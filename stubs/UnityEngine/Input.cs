// Stand-in for UnityEngine.Input: keys and the mouse pointer, fed by the host (or a test) between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>(), _held = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => 0;

        /// <summary>Presses a key: it reads as down during the next frame, then as up the frame after.</summary>
        public static void PressKey(KeyCode key) { _down.Add(key); _held.Add(key); }
        public static void ReleaseKey(KeyCode key) { if (_held.Remove(key)) _up.Add(key); }

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
        public static bool GetMouseButtonDown(int button) => _down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => _held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => _up.Contains(KeyCode.Mouse0 + button);

        internal static void Clear() { _down.Clear(); _held.Clear(); _up.Clear(); }

        internal static void EndFrame()
        {
            _up.Clear();
            foreach (var k in _down) if (k < KeyCode.Mouse0) _up.Add(k);
            _held.RemoveWhere(k => _down.Contains(k) && k < KeyCode.Mouse0);
            _down.Clear();
        }
    }
}
