// Stand-in for ProCamera2D's Com.LuisPedroFonseca.ProCamera2D.ShakePreset (not rebuilt): a named shake setting.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// A shake preset, known by its asset name.
    /// </summary>
    public class ShakePreset : Object
    {
    }
}
