using UnityEngine;
using UnityEngine.UI;

namespace solrezo.UI
{
    /// <summary>
    /// One stat line of an item's detail: name, value and the gain per item level.
    /// </summary>
    public class ItemLineUI : MonoBehaviour
    {
        [SerializeField] private Text lblName;
        [SerializeField] private Text lblValue;
        [SerializeField] private Text lblLevelUp;

        public void SetItemLineData(string name, float value, float levelUp)
        {
            lblName.text = name;
            lblValue.text = value.ToString("0.##");
            lblLevelUp.text = levelUp > 0 ? "+" + levelUp.ToString("0.##") : "";
        }
    }
}
