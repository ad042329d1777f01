/*
 * Unity component exposing two text labels and a product ID string for the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
namespace solrezo{
public class ItemIAPController : MonoBehaviour {
            public TextMeshProUGUI lblMoney;
            public string ProductID;
            public TextMeshProUGUI lblAmount;
        }
    }
