// Stand-in for the Unity engine's Input: the pointer that the player's `mouse down|move|up X Y` commands
// move and press (a mouse, no touches) and keys that nothing presses.
namespace UnityEngine
{
    public static class Input
    {
        private static bool _down, _pressed, _released;

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount { get { return 0; } }

        public static bool touchSupported { get { return false; } }

        public static bool multiTouchEnabled { get; set; }

        public static bool mousePresent { get { return true; } }

        public static bool anyKey { get { return _down; } }

        public static bool anyKeyDown { get { return _pressed; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && _pressed; }

        public static bool GetMouseButton(int button) { return button == 0 && _down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && _released; }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static bool GetKey(KeyCode key) { return false; }

        public static bool GetKeyUp(KeyCode key) { return false; }

        public static float GetAxis(string axisName) { return 0f; }

        public static float GetAxisRaw(string axisName) { return 0f; }

        // The host's side: the player moves and presses the pointer; the flags of a press or release
        // last for the next frame.
        public static void HostPointer(PointerAction action, float x, float y)
        {
            mousePosition = new Vector3(x, y, 0f);
            if (action == PointerAction.Down)
            {
                _down = true;
                _pressed = true;
            }
            else if (action == PointerAction.Up)
            {
                _down = false;
                _released = true;
            }
        }

        internal static void EndFrame()
        {
            _pressed = false;
            _released = false;
        }

        public enum PointerAction
        {
            Down,
            Move,
            Up
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324
    }
}
