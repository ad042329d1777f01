// Stand-in for Unity's UnityEngine.Input (engine not rebuilt): keys and mouse set by play/ and tests.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Input state; "Down"/"Up" edges last until the end of the next frame (EngineLoop.Frame).</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool mouseHeld;
        private static bool mouseUp;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        /// <summary>Presses a key: GetKeyDown is true during the next frame.</summary>
        public static void SetKeyDown(KeyCode key)
        {
            Hook();
            keysDown.Add(key);
        }

        /// <summary>Moves the mouse (or one touch) and sets the button; a release makes a one-frame Up edge.</summary>
        public static void SetMouse(Vector3 position, bool down)
        {
            Hook();
            mousePosition = position;
            mouseUp |= !down && mouseHeld;
            mouseHeld = down;
        }

        private static void Hook()
        {
            EngineLoop.Frame -= EndFrame;
            EngineLoop.Frame += EndFrame;
        }

        private static void EndFrame()
        {
            keysDown.Clear();
            mouseUp = false;
        }
    }
}
