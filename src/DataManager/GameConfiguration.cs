/*
 * Holds the game's tunable starting values, life and extra-move costs, ad reward and in-app
 * purchase items, filled from a JSON text asset by GameDataManager and passed to PlayerModel when
 * player data loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace solrezo.DataManager
{
    [Serializable]
    public class GameConfiguration {
        public int maxLives;
        public int timeToNextLife;
        public int livesRefillCost;
        public int initialCoins;
        public int initialDiamond;
        public int initialEnergy;
        public int initialLevel;
        public int initialViplevel;
        public int numExtraMoves;
        public int extraMovesCost;
        public int numExtraTime;
        public int extraTimeCost;
        public int defaultTileScore;
        public int rewardedAdCoins;
        /// <summary>
        /// Starts empty, so a config without an item list yields no purchase items rather than
        /// null.
        /// </summary>
        public List<IapItem> iapItems = new List<IapItem>();
    }
}
