using UnityEngine;

namespace Solrezo.DK.Setting
{
    /// <summary>
    /// Colours of the battle: the castle's hit overlay at rest and at the peak of a hit.
    /// </summary>
    public class GameColorSetting : MonoBehaviour
    {
        public Color _castleTakeDmgDefaultColor = new Color(1f, 0f, 0f, 0f);
        public Color _castleTakeDmgHitColor = new Color(1f, 0f, 0f, 0.5f);
    }
}
