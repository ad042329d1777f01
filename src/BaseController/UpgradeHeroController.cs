/*
 * Fills a hero's upgrade panel and carries out its level-up and evolution purchases. SetHeroData
 * stores the hero and its page in curHero and heroUI, and both button actions read them, so
 * SetHeroData must run before either action. Each action checks its own conditions again before
 * charging the player through the shared player data model, then saves and calls Refresh. Refresh
 * updates the player HUD and the hero page, then calls SetHeroData again so the panel shows the
 * next step's cost.
 */
using solrezo.Character;
using solrezo.DataManager;
using solrezo.model;
using Solrezo.DK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    /// <summary>
    /// Level-up and evolution of a main hero: shows the next step's cost, and UpgradeHero or
    /// EvolutionHero pay it, raise the hero, save and refresh the hero page. Short of money, an
    /// alert is shown and nothing changes.
    /// </summary>
    public class UpgradeHeroController : MonoBehaviour
    {
        [SerializeField] private Text lblLevel;
        [SerializeField] private GameObject coinCost;
        [SerializeField] private Text lblCoin;
        [SerializeField] private GameObject gemCost;
        [SerializeField] private Text lblGem;
        [SerializeField] private Button btnUpgrade;

        private CharacterModel curHero;
        private HeroUIController heroUI;

        /// <summary>
        /// Below the stage's maxLevel the cost is that of the next level (gemLvUp or goldLvUp
        /// times the level, as for allies); at the cap it is the next stage's evolution cost.
        /// </summary>
        public void SetHeroData(CharacterModel hero, HeroUIController ui)
        {
            curHero = hero;
            heroUI = ui;
            // evolutionLevel is 1-based, so stage 1 is index 0; a value of 0 or one above the
            // list's count would be out of range here.
            EvolutionLevel stage = hero.evolutionList[hero.evolutionLevel - 1];
            int coins = 0;
            int gems = 0;
            bool canUpgrade;
            // For example, with maxLevel 10, level 4, goldLvUp 50 and gemLvUp 0, the label reads
            // "Level 4 > 5" and the cost is 200 coins.
            if (hero.level < stage.maxLevel)
            {
                canUpgrade = true;
                lblLevel.text = string.Format("Level {0} > {1}", hero.level, hero.level + 1);
                // A level-up costs one currency only; a non-zero gemLvUp takes precedence over
                // goldLvUp.
                if (stage.gemLvUp > 0)
                {
                    gems = stage.gemLvUp * hero.level;
                }
                else
                {
                    coins = stage.goldLvUp * hero.level;
                }
            }
            else
            {
                // On the last stage there is no next evolution, so the label reads "Max", both
                // costs stay 0 and the button is disabled.
                canUpgrade = hero.evolutionLevel < hero.evolutionList.Count;
                lblLevel.text = canUpgrade ? string.Format("Evolution {0} > {1}", hero.evolutionLevel, hero.evolutionLevel + 1) : "Max";
                if (canUpgrade)
                {
                    // Because the list index is 0-based, evolutionLevel itself indexes the next
                    // stage; for example, evolutionLevel 2 reads index 2, the third stage.
                    coins = hero.evolutionList[hero.evolutionLevel].goldEvolution;
                    gems = hero.evolutionList[hero.evolutionLevel].gemEvolution;
                }
            }
            // A zero cost hides its badge, so only the currency actually charged is shown.
            coinCost.SetActive(coins > 0);
            lblCoin.text = MPHelper.FormatGameMoney(coins);
            gemCost.SetActive(gems > 0);
            lblGem.text = MPHelper.FormatGameMoney(gems);
            btnUpgrade.interactable = canUpgrade;
        }

        public void UpgradeHero()
        {
            EvolutionLevel stage = curHero.evolutionList[curHero.evolutionLevel - 1];
            // At the level cap this action does nothing; the next step is an evolution.
            if (curHero.level >= stage.maxLevel)
            {
                return;
            }
            PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
            // The currency and price are chosen exactly as in SetHeroData, so the amount charged
            // matches the amount displayed.
            if (stage.gemLvUp > 0)
            {
                int price = stage.gemLvUp * curHero.level;
                if (player.diamond < price)
                {
                    MainController.GetInstance().ShowAlertNoGem("", "Not enough gem to upgrade");
                    return;
                }
                player.DecreaseDiamond(price, CurrencyDestination.UpgradingHero);
            }
            else
            {
                int price = stage.goldLvUp * curHero.level;
                if (player.money < price)
                {
                    MainController.GetInstance().ShowAlertNoCoins("", "Not enough coin to upgrade");
                    return;
                }
                player.DecreaseMoney(price, CurrencyDestination.UpgradingHero);
            }
            // The level is raised only after payment succeeds. SavePlayerData then stores the new
            // balance together with the quest progress.
            curHero.level += 1;
            GameDataManager.GetInstance().playerData.UpdateMainHero(curHero);
            PlayerManager.GetInstance().SaveCurrentUpgradeQuest(QuestModel.UpgradeQuestTarget.Heroes, 1);
            PlayerManager.GetInstance().SavePlayerData();
            SoundManager.GetInstance().PlaySound(SoundManager.LevelUpItem, 1);
            Refresh();
        }

        /// <summary>
        /// Only at the stage's maxLevel and below the last stage. Both the next stage's coin and
        /// gem costs are paid; the level is kept.
        /// </summary>
        public void EvolutionHero()
        {
            // Returns unless the hero is at its stage's cap and a next stage exists, the same
            // condition that enables the evolution cost in SetHeroData.
            if (curHero.level < curHero.evolutionList[curHero.evolutionLevel - 1].maxLevel || curHero.evolutionLevel >= curHero.evolutionList.Count)
            {
                return;
            }
            EvolutionLevel next = curHero.evolutionList[curHero.evolutionLevel];
            int coins = next.goldEvolution;
            int gems = next.gemEvolution;
            PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
            // Both balances are checked before either is charged, so a shortage of gems leaves the
            // coins untouched.
            if (player.money < coins)
            {
                MainController.GetInstance().ShowAlertNoCoins("", "Not enough coin to evolve");
                return;
            }
            if (player.diamond < gems)
            {
                MainController.GetInstance().ShowAlertNoGem("", "Not enough gem to evolve");
                return;
            }
            if (coins > 0)
            {
                player.DecreaseMoney(coins, CurrencyDestination.UpgradingHero);
            }
            if (gems > 0)
            {
                player.DecreaseDiamond(gems, CurrencyDestination.UpgradingHero);
            }
            curHero.evolutionLevel += 1;
            // Only the stage number is copied onto the hero's saved row; the level stays as it is.
            MainHeroesDBModel heroDB = GameDataManager.GetInstance().playerData.listMainHeroesDB[curHero.charID];
            heroDB.evolutionLevel = curHero.evolutionLevel;
            PlayerManager.GetInstance().SaveMainHeroes(heroDB);
            PlayerManager.GetInstance().SavePlayerData();
            SoundManager.GetInstance().PlaySound(SoundManager.EvolutionSound, 1);
            Refresh();
            // Runs after Refresh, so the page already shows the new stage; the popup is closed
            // afterwards.
            if (heroUI != null)
            {
                heroUI.EvolutionSuccess();
            }
            if (GamePopupController.GetInstance() != null)
            {
                GamePopupController.GetInstance().ClosePopup();
            }
        }

        /// <summary>
        /// Updates the HUD balances first, then the hero page, then this panel.
        /// </summary>
        private void Refresh()
        {
            if (PlayerController.Instance != null)
            {
                PlayerController.Instance.UpdatePlayerData();
            }
            if (heroUI != null)
            {
                heroUI.ReloadData();
            }
            SetHeroData(curHero, heroUI);
        }
    }
}
