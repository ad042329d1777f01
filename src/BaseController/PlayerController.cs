/*
 * Writes the player's coins, gems, stamina and raid tickets into the top bar once at Start; code
 * that changes these values calls UpdatePlayerData through Instance to refresh it.
 */
using solrezo.DataManager;
using TMPro;
using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// Home top bar: the player's coins, gems, stamina and raid tickets.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// The sell and loot box code checks Instance for null and skips the refresh when there is
        /// none.
        /// </summary>
        public static PlayerController Instance => SingletonClass<PlayerController>.Instance;

        [SerializeField] private TMP_Text lblMoney, lblDiamond, lblStamina, lblRaidTicket;

        private void Start()
        {
            UpdatePlayerData();
        }

        public void UpdatePlayerData()
        {
            PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
            lblMoney.text = player.money.ToString();
            lblDiamond.text = player.diamond.ToString();
            lblStamina.text = player.stamina.ToString();
            lblRaidTicket.text = player.raidTicket.ToString();
        }
    }
}
