// Stand-in for ProCamera2D's Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake (not rebuilt): moves no camera, records the last shake.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Camera shake extension; the scene's one, or a new one when the scene has none.
    /// </summary>
    public class ProCamera2DShake : MonoBehaviour
    {
        public List<ShakePreset> ShakePresets = new List<ShakePreset>();
        public string LastShake { get; private set; }

        public static ProCamera2DShake Instance
        {
            get
            {
                ProCamera2DShake shake = FindObjectOfType<ProCamera2DShake>();
                return shake != null ? shake : new GameObject("ProCamera2DShake").AddComponent<ProCamera2DShake>();
            }
        }

        public void Shake(string presetName)
        {
            LastShake = presetName;
        }

        public void Shake(ShakePreset preset)
        {
            LastShake = preset.name;
        }
    }
}
