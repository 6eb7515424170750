// Stand-in for UnityEngine.Input (Unity engine; not available off Unity): mouse button 0, one touch and keys (Mouse1 the right mouse button), set by the host each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse1 = 324,
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static bool pressed, down, up;
        static Vector2 lastPosition;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        public static bool backButtonLeavesApp { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported => true;
        public static bool anyKeyDown => keysDown.Count > 0 || down;

        /// <summary>The host moves the pointer (mouse button 0 and one touch) and presses or releases it.</summary>
        public static void SetPointer(Vector2 position, bool isPressed)
        {
            lastPosition = mousePosition;
            mousePosition = position;
            if (isPressed && !pressed) down = true;
            if (!isPressed && pressed) up = true;
            pressed = isPressed;
        }
        /// <summary>The host presses a key for one frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        internal static void EndFrame() { down = up = false; keysDown.Clear(); lastPosition = mousePosition; }

        /// <summary>
        /// Only button 0 is tracked here, while Unity tracks each mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 ? down : button == 1 && keysDown.Contains(KeyCode.Mouse1);
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Keys last one frame here, so GetKey equals GetKeyDown and GetKeyUp is always false.
        /// Unity reports a key as held every frame until it is released.
        /// </summary>
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        /// <summary>
        /// The pointer counts as one touch while pressed and in its release frame. Unity reports no
        /// touches for a mouse.
        /// </summary>
        public static int touchCount => pressed || up ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
            var delta = (Vector2)mousePosition - lastPosition;
            var phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = mousePosition, deltaPosition = delta, phase = phase, tapCount = 1 };
        }
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
    }
}
