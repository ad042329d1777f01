using System.Collections.Generic;
using UnityEngine;

namespace Solrezo.DK.Setting
{
    /// <summary>
    /// Sprites looked up by name, e.g. the class badge of a hero by its CharacterType name.
    /// </summary>
    public class SpriteDataByString : MonoBehaviour
    {
        [SerializeField] private List<string> _keys = new List<string>();
        [SerializeField] private List<Sprite> _sprites = new List<Sprite>();

        /// <summary>
        /// Null when the key is not listed.
        /// </summary>
        public Sprite GetSprite(string key)
        {
            int index = _keys.IndexOf(key);
            return index >= 0 && index < _sprites.Count ? _sprites[index] : null;
        }
    }
}
