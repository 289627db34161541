// Stands in for the Unity engine: mouse, keys and touches (set by the host through EngineHost),
// and the screen size.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps mouse, key and touch state that the host sets and each frame resets; unlike Unity,
    /// KeyCode here has only None and Escape, and Screen's size is a settable value starting at 480
    /// by 800 rather than the real display's.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 480;
        public static int height { get; set; } = 800;
    }

    // Edges (Down/Up/KeyDown) last one frame. On Android and iPhone players the left mouse button
    // also shows as touch 0.
    public static class Input
    {
        internal static readonly bool[] s_Held = new bool[3], s_Down = new bool[3], s_Up = new bool[3];
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        internal static bool s_Moved;
        static bool s_TouchEndPending;
        static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) { return s_Held[button]; }
        public static bool GetMouseButtonDown(int button) { return s_Down[button]; }
        public static bool GetMouseButtonUp(int button) { return s_Up[button]; }
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        internal static void BeginFrame()
        {
            TouchPhase? phase = null;
            if (s_Down[0]) phase = TouchPhase.Began;
            else if (s_Up[0] || s_TouchEndPending) phase = TouchPhase.Ended;
            else if (s_Held[0]) phase = s_Moved ? TouchPhase.Moved : TouchPhase.Stationary;
            s_TouchEndPending = s_Down[0] && s_Up[0];   // a press and release within one frame ends next frame
            s_Moved = false;
            bool mobile = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
            s_Touches = mobile && phase.HasValue
                ? new Touch[] { new Touch { fingerId = 0, position = mousePosition, phase = phase.Value } }
                : new Touch[0];
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) { s_Down[i] = s_Up[i] = false; }
            s_Held[1] = s_Held[2] = false;
            s_KeysDown.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            s_Held[0] = false;
            s_Moved = s_TouchEndPending = false;
            s_Touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
