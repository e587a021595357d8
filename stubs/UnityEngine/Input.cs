// Stand-in for Unity: input, as the host sets it through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> buttons = new HashSet<string>();
        internal static HashSet<string> previousButtons = new HashSet<string>();
        internal static bool[] mouse = new bool[3];
        internal static bool[] previousMouse = new bool[3];
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }

        public static Touch[] touches
        {
            get { return (Touch[])touchList.Clone(); }
        }

        public static int touchCount
        {
            get { return touchList.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An unset axis reads 0 here, unlike Unity, which throws an ArgumentException for an
            // axis name that is not set up.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            // Gives the same value as GetAxis in this stub, whereas in Unity GetAxis is smoothed
            // and GetAxisRaw is not.
            return GetAxis(axisName);
        }

        public static bool GetButton(string buttonName)
        {
            return buttons.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttons.Contains(buttonName) && !previousButtons.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return !buttons.Contains(buttonName) && previousButtons.Contains(buttonName);
        }

        public static bool GetMouseButton(int button)
        {
            return mouse[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouse[button] && !previousMouse[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !mouse[button] && previousMouse[button];
        }

        public static string[] GetJoystickNames()
        {
            // Always empty here, while Unity lists the connected joysticks.
            return new string[0];
        }

        internal static void EndFrame()
        {
            previousButtons = new HashSet<string>(buttons);
            previousMouse = (bool[])mouse.Clone();
        }

        internal static void Reset()
        {
            axes.Clear();
            buttons.Clear();
            previousButtons.Clear();
            mouse = new bool[3];
            previousMouse = new bool[3];
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
