// Stand-in for the Unity engine: the keyboard and the left mouse button, compared frame to frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's KeyCode has many more members, and its numeric values follow key codes rather than
    /// this order, so a number cast to KeyCode names a different key here.
    /// </summary>
    public enum KeyCode
    {
        Return,
        Escape,
        Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        RightShift,
        LeftShift
    }

    public static class Input
    {
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        private static bool mouse, lastMouse;

        internal static void NextFrame(IEnumerable<KeyCode> held, bool mouseHeld)
        {
            lastKeys = keys;
            keys = new HashSet<KeyCode>(held);
            lastMouse = mouse;
            mouse = mouseHeld;
        }

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);

        /// <summary>
        /// Only keys count here, whereas Unity's anyKeyDown is also true when a mouse button is
        /// first pressed.
        /// </summary>
        public static bool anyKeyDown => keys.Any(key => !lastKeys.Contains(key));

        /// <summary>
        /// Any button number but 0 gives false here, while Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse && !lastMouse;

        public static bool GetMouseButtonUp(int button) => button == 0 && !mouse && lastMouse;
    }
}
