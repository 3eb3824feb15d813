// Stand-in for the Unity engine: mouse input and immediate-mode GUI buttons, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    /// The host sets the mouse; y grows upward on a 720 x 1280 screen.
    public static class Input
    {
        static readonly bool[] down = new bool[7], up = new bool[7];

        public static Vector3 mousePosition { get; set; }

        /// Not Unity API. Pressing makes GetMouseButtonDown true, releasing GetMouseButtonUp, until
        /// the end of the next EngineLoop.Step.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed) down[button] = true;
            else up[button] = true;
        }

        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        internal static void EndFrame()
        {
            for (int i = 0; i < down.Length; i++) down[i] = up[i] = false;
        }
    }

    public static class GUI
    {
        static readonly List<string> clicks = new List<string>();

        /// Not Unity API: the labels of the buttons drawn during the last frame's OnGUI.
        public static List<string> Buttons { get; } = new List<string>();

        /// Not Unity API: queues a click on the button with that label for the next OnGUI.
        public static void Click(string text) { clicks.Add(text); }

        /// Records the button; true once when a click on its label is pending.
        public static bool Button(Rect position, string text)
        {
            Buttons.Add(text);
            return clicks.Remove(text);
        }

        internal static void BeginFrame() { Buttons.Clear(); }
        internal static void EndFrame() { clicks.Clear(); }
    }
}
