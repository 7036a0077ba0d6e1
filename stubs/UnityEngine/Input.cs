// Engine stand-in: Input. Nothing is read from a device: the host (stubs/Player, or a test) sets the mouse
// buttons, axes, mouse position and touches; a button set down between frames reads as down this frame
// during the next frame the player loop runs. Nothing sets a key: no key is down.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Tab = 9,
        P = 112,
        LeftControl = 306
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<int> buttons = new HashSet<int>();
        static readonly Dictionary<int, int> buttonsDown = new Dictionary<int, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out var value) ? value : 0f;
        }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }

        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.TryGetValue(button, out var frame) && frame == Time.frameCount; }
        public static void SetMouseButton(int button, bool down)
        {
            if (down && buttons.Add(button)) buttonsDown[button] = Time.frameCount + 1;
            if (!down) buttons.Remove(button);
        }
    }
}
