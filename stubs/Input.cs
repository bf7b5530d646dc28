// A plain stand-in for Unity: input that the host sets for each frame (see Host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        E,
        F,
        M,
        S,
        W,
        Space,
        Escape,
        LeftShift
    }

    public enum TouchPhase
    {
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static Vector2 mouseDelta;
        internal static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// Any other button name gives false here, whereas Unity throws.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        public static Touch GetTouch(int index) => touches[index];

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    // This gives -1, 0 or 1 at once, whereas Unity's default keyboard axes ease
                    // toward these values.
                    return Axis(KeyCode.D, KeyCode.A);
                case "Vertical":
                    return Axis(KeyCode.W, KeyCode.S);
                case "Mouse X":
                    return mouseDelta.x;
                case "Mouse Y":
                    return mouseDelta.y;
                default:
                    throw new ArgumentException("Input axis " + axisName + " is not set up");
            }
        }

        static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1f : 0f) - (GetKey(negative) ? 1f : 0f);
    }
}
