// Stand-in for Unity's UnityEngine.Input and KeyCode: a device fed by the host (SetMouse, SetKey, PressKey).
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode {
        None = 0, Tab = 9, Return = 13, Escape = 27,
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        B = 98, S = 115, T = 116,
        Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, KeypadEnter = 271,
        RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, RightCommand = 309, LeftCommand = 310,
    }

    public static class Input {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> once = new HashSet<KeyCode>();
        static HashSet<KeyCode> current = new HashSet<KeyCode>();
        static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        static bool mouseHeld, mouseNow, mouseBefore;

        public static Vector3 mousePosition { get; private set; }

        // Host: moves the pointer and sets the left button state (kept until the next call).
        public static void SetMouse(Vector3 position, bool down) {
            mousePosition = position;
            mouseHeld = down;
        }

        // Host: holds a key down (true) or releases it (false).
        public static void SetKey(KeyCode key, bool down) {
            if (down) held.Add(key); else held.Remove(key);
        }

        // Host: presses a key for the next frame only.
        public static void PressKey(KeyCode key) { once.Add(key); }

        internal static void BeginFrame() {
            previous = current;
            current = new HashSet<KeyCode>(held);
            current.UnionWith(once);
            mouseBefore = mouseNow;
            mouseNow = mouseHeld;
        }

        internal static void EndFrame() { once.Clear(); }

        public static bool GetKey(KeyCode key) { return current.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return current.Contains(key) && !previous.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !current.Contains(key) && previous.Contains(key); }

        public static bool GetMouseButton(int button) { return button == 0 && mouseNow; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseNow && !mouseBefore; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseNow && mouseBefore; }
    }
}
