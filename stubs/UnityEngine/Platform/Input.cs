// Stand-in for the Unity engine: UnityEngine.Input, KeyCode and Screen. The host presses keys and clicks
// (Host.PressKey, Host.Click); they are down during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Plus = 43,
        Minus = 45,
        KeypadMinus = 269,
        KeypadPlus = 270
    }

    public static class Input
    {
        private static HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool clicked;
        private static bool mouseButtonDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButtonDown;
        }

        internal static void Press(KeyCode key)
        {
            pressedKeys.Add(key);
        }

        internal static void Click()
        {
            clicked = true;
        }

        // what was pressed since the last frame is down in this one
        internal static void NextFrame()
        {
            keysDown = pressedKeys;
            pressedKeys = new HashSet<KeyCode>();
            mouseButtonDown = clicked;
            clicked = false;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }
}
