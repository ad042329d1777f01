/*
 * Shows the details panel for one support hero: name, description, level, the stats for its
 * current evolution stage and level, the next-level gains and the upgrade cost in gems or coins.
 * SetHeroData fills every label from the CharacterModel. UpgradeHero charges the cost and raises
 * the level. It then saves the player and ally records, redraws the panel through SetHeroData,
 * plays a sound and particle, and asks CastleSlotUI to reload CP.
 */
using solrezo.Character;
using solrezo.DataManager;
using solrezo.model;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    public class HeroSupportDetailUI : MonoBehaviour
    {
        [SerializeField]
        Image imgHero;

        [SerializeField]
        Text lblHeroName;

        [SerializeField]
        Text lblDes;

        [SerializeField]
        Text lblBlood;

        [SerializeField]
        Text lblDamage;

        [SerializeField]
        Text lblAttachSpeed;

        [SerializeField]
        Text lblCrit;

        [SerializeField]
        Text lblAmor;

        [SerializeField]
        Text lvlLevel;

        [SerializeField]
        Text btnUsed;

        [SerializeField]
        Text lblUpgrade;

        [SerializeField]
        SkillAlliesUI allieSkillUI;

        [SerializeField]
        GameObject lvUpObj;

        [SerializeField]
        Text lblLvUpBlood;
        [SerializeField]
        Text lblLvUpDamage;
        [SerializeField]
        Text lblLvUpCrit;
        [SerializeField]
        Text lblLvUpRate;

        [SerializeField]
        HeroOutGameUI _heroUI;

        [SerializeField]
        GameObject gemUpgrade;
        [SerializeField]
        GameObject coinUpgrade;
        [SerializeField]
        Text lblCoinUpgrade;
        [SerializeField]
        Text lblGemUpgrade;

        [SerializeField]
        GameObject upgradeParticle;

        [SerializeField]
        GameObject btnEquip;

        /// <summary>
        /// Set by SetHeroData; UpgradeHero reads it without a null check, so SetHeroData must run
        /// first.
        /// </summary>
        CharacterModel curHero;

        public CharacterModel GetCurentHero()
        {
            return curHero;
        }

        /// <summary>
        /// Stats come from the current evolution stage when the hero has an evolution list, and
        /// from the model's flat fields otherwise. The level-up preview and cost appear only in the
        /// evolution case.
        /// </summary>
        public void SetHeroData(CharacterModel _hero)
        {
            curHero = _hero;
            if (lblDes != null)
            {
                lblDes.text = curHero.description;
            }
            if(curHero.evolutionList != null && curHero.evolutionList.Count > 0)
            {
                // This changes the model itself: a hero with evolutions and evolutionLevel 0 is
                // set to 1, so later lookups at evolutionLevel - 1 stay in range.
                if (curHero.evolutionLevel < 1)
                {
                    curHero.evolutionLevel = 1;
                }
                EvolutionLevel _evolutionLevel = curHero.evolutionList[curHero.evolutionLevel - 1];
                if (lblHeroName != null)
                {
                    lblHeroName.text = curHero.name;
                }

                if (lblDamage != null)
                {
                    // Displayed value = stage base + per-level gain × (level - 1); for example
                    // base 50, gain 5 and level 4 show 50 + 15 = 65.
                    lblDamage.text = MPHelper.FormatGameMoney((_evolutionLevel.damage + _evolutionLevel._levelUpModel.damage * (curHero.level - 1)));
                }
                if (lblAttachSpeed != null)
                {
                    // Attack rate is shown multiplied by 100, so a rate of 0.8 plus gains reads as
                    // 80.
                    lblAttachSpeed.text = MPHelper.FormatGameMoney((_evolutionLevel.atkRate + _evolutionLevel._levelUpModel.atkRate * (curHero.level - 1)) * 100);
                }
                if (lblCrit != null)
                {
                    lblCrit.text = MPHelper.FormatGameMoney(_evolutionLevel.crit + _evolutionLevel._levelUpModel.crit * (curHero.level - 1));
                }

                if (lblBlood != null)
                {
                    lblBlood.text = MPHelper.FormatGameMoney(_evolutionLevel.blood + _evolutionLevel._levelUpModel.blood * (curHero.level - 1));
                }
            }
            else
            {
                if (lblHeroName != null)
                {
                    lblHeroName.text = curHero.name;
                }

                if (lblDamage != null)
                {
                    lblDamage.text = MPHelper.FormatGameMoney(curHero.damage);
                }
                if (lblAttachSpeed != null)
                {
                    lblAttachSpeed.text = MPHelper.FormatGameMoney(curHero.atkRate * 100);
                }
                if (lblCrit != null)
                {
                    lblCrit.text = MPHelper.FormatGameMoney(curHero.crit);
                }
                // Without evolutions, the blood label is not updated and the level-up preview is
                // hidden.
                lvUpObj.SetActive(false);
            }

            
            if (lvlLevel != null)
            {
                lvlLevel.text = curHero.level.ToString();
            }
            // btnUsed shows the action that applies to the hero's current equip state.
            if (curHero.equip)
            {
                btnUsed.text = "UnSelect";
            }
            else
            {
                btnUsed.text = "Select";
            }

            if(curHero.evolutionList != null && curHero.evolutionList.Count > 0)
            {
                // Relies on the clamp in the first evolution block, which has the same condition,
                // so evolutionLevel is at least 1 here.
                EvolutionLevel _evolutionLevel = curHero.evolutionList[curHero.evolutionLevel - 1];
                // The cost grows with the current level: gemLvUp 10 at level 3 shows 30. It
                // matches the amount UpgradeHero charges.
                lblUpgrade.text = MPHelper.FormatGameMoney((_evolutionLevel.gemLvUp * curHero.level));

                // The preview shows only while one more level fits within the stage's maxLevel; at
                // the cap, the cost label's text is replaced.
                if ((curHero.level + 1) <= _evolutionLevel.maxLevel)
                {
                    lvUpObj.SetActive(true);
                    lblLvUpDamage.text = "+" + _evolutionLevel._levelUpModel.damage;
                    lblLvUpRate.text = "+" + (_evolutionLevel._levelUpModel.atkRate * 100);
                    lblLvUpCrit.text = "+" + _evolutionLevel._levelUpModel.crit;
                    if (lblLvUpBlood != null)
                    {
                        lblLvUpBlood.text = "+" + _evolutionLevel._levelUpModel.blood;
                    }
                }
                else
                {
                    lvUpObj.SetActive(false);
                    lblUpgrade.text = "MAx";
                }

                if (gemUpgrade != null)
                {
                    // A positive gem cost selects gem payment, and otherwise the coin cost is
                    // shown, the same rule UpgradeHero uses to choose the currency.
                    if (_evolutionLevel.gemLvUp > 0)
                    {
                        gemUpgrade.SetActive(true);
                        coinUpgrade.SetActive(false);
                        lblGemUpgrade.text = MPHelper.FormatGameMoney((_evolutionLevel.gemLvUp * curHero.level));
                    }
                    else
                    {
                        gemUpgrade.SetActive(false);
                        coinUpgrade.SetActive(true);
                        lblCoinUpgrade.text = MPHelper.FormatGameMoney((_evolutionLevel.goldLvUp * curHero.level));
                    }
                }
               
            }

            

            if (allieSkillUI != null)
            {
                allieSkillUI.SetSkillDetail(curHero);
            }

            if (_heroUI != null)
            {
                _heroUI.setHeroData(curHero);
            }

            if (btnEquip != null)
            {
                btnEquip.SetActive(true);
                // The equip button's child Text offers the opposite of the current equip flag.
                btnEquip.GetComponentInChildren<Text>().text = curHero.equip ? "Un Equip" : "Equip";
            }
        }

        public void UsedHero()
        {
            if (curHero == null)
            {
                return;
            }
        }

        public void UpgradeSkill()
        {

        }

        /// <summary>
        /// Expects evolutionLevel to be at least 1, as SetHeroData ensures, because the stage is
        /// read at evolutionLevel - 1.
        /// </summary>
        public void UpgradeHero()
        {
            if (curHero.evolutionList == null || curHero.evolutionList.Count == 0)
            {
                return;
            }
            PlayerDataModel playerdata = GameDataManager.GetInstance().playerData._playerdata;
            EvolutionLevel curEvolution = curHero.evolutionList[curHero.evolutionLevel - 1];
            // No level past the stage's maxLevel, and nothing is charged for one.
            if (curHero.level >= curEvolution.maxLevel)
            {
                return;
            }
            if (curEvolution.gemLvUp > 0)
            {
                // The price uses the level before it is raised: gemLvUp 10 at level 3 costs 30
                // gems, and the hero then becomes level 4.
                if (playerdata.diamond < curEvolution.gemLvUp * curHero.level)
                {
                    MainController.GetInstance().ShowAlertNoGem("", "Not enough gem to upgrade");
                    return;
                }
                playerdata.DecreaseDiamond(curEvolution.gemLvUp * curHero.level, Solrezo.DK.UI.CurrencyDestination.UpgradingHero);
            }
            else
            {
                if (playerdata.money < curEvolution.goldLvUp * curHero.level)
                {
                    MainController.GetInstance().ShowAlertNoCoins("", "Not enough coin to upgrade");
                    return;
                }
                playerdata.DecreaseMoney(curEvolution.goldLvUp * curHero.level, Solrezo.DK.UI.CurrencyDestination.UpgradingHero);
            }
            // The level rises only after payment succeeds; each shortfall path returns before this
            // point.
            curHero.level += 1;
            PlayerManager.GetInstance().SaveCurrentUpgradeQuest(QuestModel.UpgradeQuestTarget.Allies, 1);
            PlayerManager.GetInstance().SavePlayerData();
            AllyHeroesDBModel allyCharDB;
            // Makes sure an ally record exists for this charID, creating one with empty items and
            // skill level "1", then writes the new level into it and saves it.
            if (GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(curHero.charID))
            {
                allyCharDB = GameDataManager.GetInstance().playerData.listAllyHeroesDB[curHero.charID];
            }
            else
            {
                allyCharDB = new AllyHeroesDBModel();
                allyCharDB.charID = curHero.charID;
                allyCharDB.level = curHero.level;
                allyCharDB.items = "";
                allyCharDB.skillLevel = "1";
                GameDataManager.GetInstance().playerData.listAllyHeroesDB[curHero.charID] = allyCharDB;
            }
            allyCharDB.level = curHero.level;
            PlayerManager.GetInstance().SaveAllyHeroes(allyCharDB);
            if (PlayerController.Instance != null)
            {
                PlayerController.Instance.UpdatePlayerData();
            }
            
            // Redraws the panel so the new level, stats, preview and next cost appear at once.
            SetHeroData(curHero);
            SoundManager.GetInstance().PlaySound(SoundManager.LevelUpItem, 1);

            if (upgradeParticle != null)
            {
                // The particle copy is placed under the template's parent at the template's local
                // position, activated, and destroyed after 2 seconds.
                GameObject objParticle = Instantiate(upgradeParticle, upgradeParticle.transform.position, Quaternion.identity);
                objParticle.transform.SetParent(upgradeParticle.transform.parent);
                objParticle.transform.localPosition = upgradeParticle.transform.localPosition;
                objParticle.SetActive(true);
                Destroy(objParticle, 2);
            }

            // Reloads CP on the castle slots, since a higher level changes the stats behind each
            // slot's CP.
            if (CastleSlotUI.Instance != null)
            {
                CastleSlotUI.Instance.ReloadCP();
            }
        }

    }
}
