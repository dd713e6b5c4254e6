// Engine stand-in: Input, fed with keys, pointer and touches by the Player's typed commands.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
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
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_MousePosition;

        // As on a phone, the first touch also stands for the mouse (its position and button 0).
        public static Vector3 mousePosition => s_MousePosition;
        /// <summary>
        /// Setting this has no effect in this stub; in Unity, false limits the reported touches to
        /// one.
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>
        /// Always zero, unlike Unity, which reports the device accelerometer.
        /// </summary>
        public static Vector3 acceleration => Vector3.zero;
        public static Touch[] touches => s_Touches;
        public static int touchCount => s_Touches.Length;
        public static Touch GetTouch(int index) => s_Touches[index];

        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button) || button == 0 && s_Touches.Length > 0 && s_Touches[0].phase != TouchPhase.Ended && s_Touches[0].phase != TouchPhase.Canceled;
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button) || button == 0 && s_Touches.Length > 0 && s_Touches[0].phase == TouchPhase.Began;
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button) || button == 0 && s_Touches.Length > 0 && s_Touches[0].phase == TouchPhase.Ended;
        /// <summary>
        /// Keys give -1, 0 or 1 at once, and an unknown axis name gives 0; Unity smooths keyboard
        /// axes and throws ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
                default: return 0f;
            }
        }
        static float Axis(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;

        /// <summary>Presses a key for the next frame and releases it on the frame after.</summary>
        public static void Press(KeyCode key)
        {
            s_Held.Add(key);
            s_Down.Add(key);
        }

        /// <summary>Sets the touches that the next frame reports.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches;
            if (touches.Length > 0) s_MousePosition = touches[0].position;
        }

        internal static void EndFrame()
        {
            s_Up.Clear();
            foreach (var k in s_Down) { s_Held.Remove(k); s_Up.Add(k); }
            s_Down.Clear();
            s_Touches = new Touch[0];
        }
    }
}
