// Stand-in for Unity's UnityEngine.Input: keys, named buttons, axes, mouse and joystick names as the host sets them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<int> pendingKeys = new HashSet<int>();
        internal static readonly HashSet<string> pendingButtons = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<int> keys = new HashSet<int>(), lastKeys = new HashSet<int>();
        static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
        internal static string[] joysticks = new string[0];
        internal static Vector3 mouse;

        // Joystick 1's buttons and "any joystick" buttons are one and the same pad here.
        internal static int Normalize(KeyCode key)
        {
            int k = (int)key;
            return k >= 350 && k < 370 ? k - 20 : k;
        }

        internal static void NextFrame()
        {
            lastKeys = keys;
            keys = new HashSet<int>(pendingKeys);
            lastButtons = buttons;
            buttons = new HashSet<string>(pendingButtons);
        }

        internal static void Reset()
        {
            pendingKeys.Clear();
            pendingButtons.Clear();
            axes.Clear();
            keys = new HashSet<int>();
            lastKeys = new HashSet<int>();
            buttons = new HashSet<string>();
            lastButtons = new HashSet<string>();
            joysticks = new string[0];
            mouse = Vector3.zero;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(Normalize(key));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int k = Normalize(key);
            return keys.Contains(k) && !lastKeys.Contains(k);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            int k = Normalize(key);
            return !keys.Contains(k) && lastKeys.Contains(k);
        }

        // Unity's key names: "a", "1", "space", "joystick button 0", "joystick 1 button 0"; a name KeyCode lacks gives None.
        static KeyCode KeyNamed(string name)
        {
            // Unlike Unity, whose string key lookups throw an ArgumentException for a name they
            // don't know, an unknown name here maps to KeyCode.None, so the string overloads of
            // GetKey, GetKeyDown and GetKeyUp just report false.
            string[] w = name.ToLowerInvariant().Split(' ');
            if (w.Length == 3 && w[0] == "joystick")
                return KeyCode.JoystickButton0 + int.Parse(w[2]);
            if (w.Length == 4 && w[0] == "joystick")
                return KeyCode.Joystick1Button0 + 20 * (int.Parse(w[1]) - 1) + int.Parse(w[3]);
            if (name.Length == 1 && char.IsDigit(name[0]))
                return KeyCode.Alpha0 + (name[0] - '0');
            KeyCode key;
            if (name == "enter")
                return KeyCode.Return;
            return Enum.TryParse(name.Replace(" ", ""), true, out key) ? key : KeyCode.None;
        }

        public static bool GetKey(string name)
        {
            return GetKey(KeyNamed(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyNamed(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(KeyNamed(name));
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttons.Contains(buttonName) && !lastButtons.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            // Returns exactly what GetAxis returns, unlike Unity, where GetAxis smooths keyboard
            // and joystick input while GetAxisRaw does not.
            float v = GetAxis(axisName);
            return v;
        }

        public static bool anyKeyDown
        {
            get { return keys.Any(k => !lastKeys.Contains(k)) || buttons.Any(b => !lastButtons.Contains(b)); }
        }

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static string[] GetJoystickNames()
        {
            return (string[])joysticks.Clone();
        }
    }
}
