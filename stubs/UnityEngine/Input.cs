// Stand-in for the game engine (UnityEngine): input, set by the start one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        Escape = 27, Space = 32, Alpha0 = 48, Alpha1,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Vector2? pendingTouch;
        internal static KeyCode? pendingKey;
        static Vector2? ending;
        static KeyCode? releasing;
        static KeyCode? down, up;

        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown(KeyCode key) { return key == down; }
        public static bool GetKeyUp(KeyCode key) { return key == up; }

        // A touch begins on one frame and ends on the next; a key goes down, then up.
        internal static void NextFrame()
        {
            List<Touch> list = new List<Touch>();
            if (ending.HasValue) list.Add(new Touch { position = ending.Value, phase = TouchPhase.Ended });
            ending = pendingTouch;
            if (pendingTouch.HasValue) list.Add(new Touch { position = pendingTouch.Value, phase = TouchPhase.Began });
            pendingTouch = null;
            touches = list.ToArray();

            up = releasing;
            releasing = pendingKey;
            down = pendingKey;
            pendingKey = null;
        }
    }
}
