// Stand-in for the Unity engine, written for this project: input, fed by the host between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The host feeds input with the Set methods (not Unity API). A press or release fed between frames is
    /// seen by GetKeyDown/GetKeyUp (and the mouse-button forms) for the next Engine.Step. Mouse button n is key Mouse0 + n.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_pendingDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_pendingUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_up = new HashSet<KeyCode>();
        static Touch[] s_pendingTouches = new Touch[0];
        static Touch[] s_touches = new Touch[0];
        static Vector3 s_mousePosition;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                if (s_held.Add(key))
                {
                    s_pendingDown.Add(key);
                }
            }
            else if (s_held.Remove(key))
            {
                s_pendingUp.Add(key);
            }
        }

        public static void SetMouseButton(int button, bool down)
        {
            SetKey(KeyCode.Mouse0 + button, down);
        }

        public static void SetMousePosition(Vector3 position)
        {
            s_mousePosition = position;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        /// <summary>A key or mouse button is held, or was pressed for this frame.</summary>
        public static bool anyKey
        {
            get { return s_held.Count > 0 || s_down.Count > 0; }
        }

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_touches.Clone(); }
        }

        internal static void BeginFrame()
        {
            s_down = s_pendingDown;
            s_up = s_pendingUp;
            s_pendingDown = new HashSet<KeyCode>();
            s_pendingUp = new HashSet<KeyCode>();
            s_touches = s_pendingTouches;
            s_pendingTouches = new Touch[0];
        }

        internal static void Reset()
        {
            s_held.Clear();
            s_pendingDown.Clear();
            s_pendingUp.Clear();
            s_down.Clear();
            s_up.Clear();
            s_pendingTouches = new Touch[0];
            s_touches = new Touch[0];
            s_mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
    }

    public enum TouchPhase
    {
        Began,
        Ended,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
