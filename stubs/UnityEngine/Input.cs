// Stand-in for the Unity engine (UnityEngine): input, fed by the host a frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, was, down, up;
        static HashSet<KeyCode> next = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

        /// Host: the pointer's position and whether button 0 is held, from the next frame on.
        public static void SetMouse(Vector3 _position, bool _held)
        {
            mousePosition = _position;
            held = _held;
        }
        /// Host: the key is down during the next frame.
        public static void PressKey(KeyCode _key) => next.Add(_key);

        public static bool GetMouseButton(int _button) => _button == 0 && was;
        public static bool GetMouseButtonDown(int _button) => _button == 0 && down;
        public static bool GetMouseButtonUp(int _button) => _button == 0 && up;
        public static bool GetKeyDown(KeyCode _key) => keys.Contains(_key);

        internal static void Begin()
        {
            down = held && !was;
            up = was && !held;
            was = held;
            keys.UnionWith(next);
            next.Clear();
        }
        internal static void End()
        {
            down = up = false;
            keys.Clear();
        }
        internal static void Reset()
        {
            End();
            held = was = false;
            next.Clear();
            mousePosition = default;
        }
    }
}
