// Stand-in for UnityEngine.Input (Unity engine): the host presses keys, the mouse and touches for a
// frame; GetKeyDown and GetKeyUp mean "this frame".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, LeftControl, LeftAlt,
        Mouse0, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> down = new HashSet<string>();
        private static readonly HashSet<string> up = new HashSet<string>();
        private static readonly HashSet<string> releaseAfterFrame = new HashSet<string>();
        private static readonly List<Touch> touchList = new List<Touch>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled = true;

        /// <summary>Unity's name of a key: "escape", "left ctrl", "1", "a".</summary>
        public static string KeyName(KeyCode key)
        {
            string n = key.ToString();
            if (n.StartsWith("Alpha")) return n.Substring(5);
            switch (key)
            {
                case KeyCode.LeftControl: return "left ctrl";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.LeftAlt: return "left alt";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.Mouse0: return "mouse 0";
                case KeyCode.Mouse1: return "mouse 1";
                case KeyCode.Mouse2: return "mouse 2";
            }
            return n.ToLowerInvariant();
        }

        /// <summary>Host: a key goes down now; with once, it is released after this frame.</summary>
        public static void Press(string name, bool once)
        {
            KeyCode code;
            // A key code by its name; a digit is the key of that name, not the code of that number.
            if (!char.IsDigit(name[0]) && Enum.TryParse(name, true, out code)) name = KeyName(code);
            name = name.ToLowerInvariant();
            if (held.Add(name)) down.Add(name);
            if (once) releaseAfterFrame.Add(name);
        }

        /// <summary>Host: a key goes up now.</summary>
        public static void Release(string name)
        {
            KeyCode code;
            if (!char.IsDigit(name[0]) && Enum.TryParse(name, true, out code)) name = KeyName(code);
            name = name.ToLowerInvariant();
            if (held.Remove(name)) up.Add(name);
        }

        /// <summary>Host: the touches of this frame.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            touchList.Clear();
            touchList.AddRange(touches);
        }

        /// <summary>Host: an axis value such as "Mouse X".</summary>
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            foreach (string k in releaseAfterFrame) if (held.Remove(k)) up.Add(k);
            releaseAfterFrame.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(KeyName(key)); }
        /// <summary>
        /// An unknown name just gives false here, while Unity throws an ArgumentException for a key
        /// name it does not know.
        /// </summary>
        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(KeyName(key)); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(KeyName(key)); }
        public static bool GetKeyUp(string name) { return up.Contains(name); }
        public static bool GetMouseButton(int button) { return held.Contains("mouse " + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse " + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains("mouse " + button); }

        public static float GetAxis(string axisName)
        {
            float v;
            if (axes.TryGetValue(axisName, out v)) return v;
            // Keys give -1, 0 or 1 at once, and holding both d and a gives 0; Unity's default axes
            // move toward that value over time by their sensitivity and gravity.
            if (axisName == "Horizontal") return (GetKey("d") || GetKey("right") ? 1f : 0f) - (GetKey("a") || GetKey("left") ? 1f : 0f);
            if (axisName == "Vertical") return (GetKey("w") || GetKey("up") ? 1f : 0f) - (GetKey("s") || GetKey("down") ? 1f : 0f);
            // An axis that SetAxis has not set and that is not named above gives 0 here, while
            // Unity throws an ArgumentException for an axis missing from the Input Manager.
            return 0f;
        }

        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static Touch[] touches { get { return touchList.ToArray(); } }
    }
}
