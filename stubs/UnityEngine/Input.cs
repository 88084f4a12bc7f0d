// Plain stand-in for the Unity engine (not Unity's code), written from the calls the game scripts
// make. Input (state set by the host) and the immediate-mode GUI calls.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// KeyCode values here only cover the keys the scripts use; Unity's enum defines many more.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static readonly HashSet<int> mouse = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static Touch[] touchList = new Touch[0];

        // Keys are read as they stood at the start of the frame; down and up compare with the frame before.
        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);
        public static bool GetMouseButton(int button) => mouse.Contains(button);
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();
        /// <summary>
        /// An axis name that was never set gives 0 here, whereas Unity throws an ArgumentException
        /// for an axis missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        /// <summary>
        /// A button name that was never set reads as false here, whereas Unity throws an
        /// ArgumentException for a button missing from its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);

        internal static void BeginFrame()
        {
            before.Clear();
            before.UnionWith(now);
            now.Clear();
            now.UnionWith(held);
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        internal static void SetMouseButton(int button, bool down)
        {
            if (down) mouse.Add(button);
            else mouse.Remove(button);
        }

        internal static void SetTouches(Vector2[] positions)
        {
            touchList = new Touch[positions?.Length ?? 0];
            for (int i = 0; i < touchList.Length; i++) touchList[i].position = positions[i];
        }

        internal static void SetAxis(string name, float value) => axes[name] = value;

        internal static void SetButton(string name, bool down)
        {
            if (down) buttons.Add(name);
            else buttons.Remove(name);
        }

        internal static void Reset()
        {
            held.Clear();
            now.Clear();
            before.Clear();
            mouse.Clear();
            axes.Clear();
            buttons.Clear();
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    // Nothing is drawn: labels and button texts of the frame's OnGUI pass go to Host.Labels.
    public static class GUI
    {
        static readonly HashSet<string> pending = new HashSet<string>(), clicks = new HashSet<string>();

        public static void Label(Rect position, string text) => Host.Labels.Add(text ?? "");

        // True once, in the first OnGUI pass after the host clicked that text.
        public static bool Button(Rect position, string text)
        {
            Host.Labels.Add(text ?? "");
            return text is not null && clicks.Remove(text);
        }

        /// <summary>
        /// The text comes back unchanged because no typing ever reaches it, whereas Unity returns
        /// the string as edited by the user.
        /// </summary>
        public static string TextField(Rect position, string text) => text;

        internal static void Click(string label) => pending.Add(label);

        internal static void BeginPass()
        {
            Host.Labels.Clear();
            clicks.Clear();
            clicks.UnionWith(pending);
            pending.Clear();
        }

        internal static void EndPass() => clicks.Clear();

        internal static void Reset()
        {
            pending.Clear();
            clicks.Clear();
        }
    }
}
