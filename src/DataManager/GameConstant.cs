/*
 * Shared constants: starting player values, the preference key names the player data is stored
 * under, and rarity tables.
 */
using UnityEngine;

namespace solrezo.DataManager
{
    public class GameConstant
    {
        public const int startMoney = 100;
        public const int startDiamond = 100;
        public const int startLevel = 1;
        public const int startVipLevel = 1;


        public const string firstOpenApp = "firstOpenApp";
        public const string playerMoney = "PlayerMoney";
        public const string playerDiamond = "PlayerDiamond";
        public const string playerLevel = "PlayerLevel";
        public const string playerVipLevel = "PlayerVipLevel";
        public const string playerMainHeroID = "playerMainHeroID";
        
        /// <summary>
        /// The colour and name arrays are parallel and indexed by rarity, four entries each, from
        /// Common at 0 to Legendary at 3.
        /// </summary>
        public static string[] colorItemCenter = {"#B3B3B3", "#2C58DB90", "#C700FF8B", "#FF64008B"};

        public static string[] colorItemBoder = {"#B3B3B3", "#3E6FFFFF", "#C558FFFF", "#FFD858FF"};

        public static string[] RarityText = {"Common", "Rare", "Epic", "Legendary"};
    }
}
