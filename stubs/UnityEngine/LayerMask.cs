// Stand-in for Unity's UnityEngine.LayerMask (engine not rebuilt): fixed layer names.
using System;

namespace UnityEngine
{
    /// <summary>Layer bit mask; layer names map to Unity's built-in indices plus the game's own.</summary>
    public struct LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemy" };

        public int value;

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }
}
