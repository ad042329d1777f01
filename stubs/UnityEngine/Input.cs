// Stand-in for Unity's UnityEngine.Input (engine not rebuilt): keys and mouse set by play/ and tests.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Input state; "Down"/"Up" edges last until the end of the next frame (EngineLoop.Frame).</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static bool mouseHeld;
        private static bool mouseDown;
        private static bool mouseUp;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => mouseHeld ? 1 : 0;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        /// <summary>Presses a key: GetKeyDown/GetKey are true during the next frame, GetKeyUp the frame after.</summary>
        public static void SetKeyDown(KeyCode key)
        {
            Hook();
            keysDown.Add(key);
        }

        /// <summary>Moves the mouse (or one touch) and sets the button; a change makes a one-frame Down or Up edge.</summary>
        public static void SetMouse(Vector3 position, bool down)
        {
            Hook();
            mousePosition = position;
            mouseDown |= down && !mouseHeld;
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
            keysUp.Clear();
            keysUp.UnionWith(keysDown);
            keysDown.Clear();
            mouseDown = false;
            mouseUp = false;
        }
    }
}
