// Stand-in for Unity's UnityEngine.LayerMask (engine not rebuilt): fixed layer names.
using System;

namespace UnityEngine
{
    /// <summary>Layer bit mask; layer names map to Unity's built-in indices plus the game's own.</summary>
    public struct LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemy" };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }
}
