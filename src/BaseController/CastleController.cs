/*
 * Shows the current castle's level, stats and next-level upgrade cost, and raises the castle's
 * level either for free or by spending coins and gems. Start loads the castle data from
 * CastleManager, keeps its runtime model and its stored model, and fills the UI. Both upgrade
 * methods follow the same steps in order: raise the level on both models, redraw, save player
 * data, refresh PlayerController if one exists, pass the stored model back to CastleManager, play
 * a sound and record the upgrade quest. Hero drag events from the selection object are forwarded
 * to CastleSlotUI.
 */
using solrezo.Character;
using solrezo.DataManager;
using solrezo.model;
using Solrezo.DK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    public class CastleController : MonoBehaviour
    {
        /// <summary>
        /// Looked up through SingletonClass on every access, because this is an expression-bodied
        /// property.
        /// </summary>
        public static CastleController Instance => SingletonClass<CastleController>.Instance;
        [SerializeField]
        private Image imgCastle;
        [SerializeField]
        private Text lblCastleName, lblCastleLevel, lblHP, lblArmor, lblRegain, lblInfo, lblUpgradeGem, lblUpgradeCoin;
        [SerializeField]
        private CastleSlotUI castleSlotUI;
        [SerializeField]
        private GameObject heroSelect, upgradeInfoObj;
        [SerializeField]
        private Text lblUpgradeHP, lblUpgradeArmor, lblUpgradeRegain;
        [SerializeField]
        private HeroUIController heroUISelect;

        /// <summary>
        /// The runtime model holds the level table and the slot count, while the stored model only
        /// mirrors the level and is what UpdateCastle receives.
        /// </summary>
        CastleModel curCastleModel;
        CastleDBModel curCastleDBModel;



        void Start()
        {
            // Runs before the two fields are copied from CastleManager, so they pick up whatever
            // this call loads.
            CastleManager.GetInstance().GetCastleData();
            curCastleModel = CastleManager.GetInstance().curCastleModel;
            curCastleDBModel = CastleManager.GetInstance().curCastleDBModel;
            LoadCastleInfo();
            // Subscribed once in Start. OnMoveHero is empty, so only the end of a drag does any
            // work.
            heroSelect.GetComponent<MoveHeroUI>().onMoveHeroDelegate += OnMoveHero;
            heroSelect.GetComponent<MoveHeroUI>().endMoveHeroDelegate += EndMoveHero;
        }

        private void LoadCastleInfo()
        {
            // Entry level minus one holds the current level's stats, so level must be at least 1.
            // For example, level 2 reads entry 1.
            var nextLevel = curCastleModel.listLevelUp[curCastleModel.level - 1];

            imgCastle.sprite = GamePrefabsManager.GetInstance().GetlistImgCastle()[curCastleModel.level - 1];
            lblCastleName.text = curCastleModel.name;
            lblCastleLevel.text = curCastleModel.level.ToString();
            lblHP.text = nextLevel.blood.ToString();
            lblArmor.text = nextLevel.armor.ToString();
            lblRegain.text = nextLevel.regain.ToString();
            lblInfo.text = nextLevel.description;
            castleSlotUI.LoadHeroSlotOnCastle();

            // The preview reads entry [level], which is the next level; when level equals the
            // table size there is no such entry. With 5 entries, level 4 previews entry 4 and
            // level 5 shows Max level.
            if (curCastleModel.level < curCastleModel.listLevelUp.Count)
            {
                var upgradeInfo = curCastleModel.listLevelUp[curCastleModel.level];
                lblUpgradeGem.text = MPHelper.FormatMoney(upgradeInfo.gemUpgrade);
                lblUpgradeCoin.text = MPHelper.FormatMoney(upgradeInfo.coinUpgrade);
                upgradeInfoObj.SetActive(true);
                // Shows the gain rather than the total: blood 100 now and 150 next shows +50.
                lblUpgradeHP.text = "+" + MPHelper.FormatGameMoney(upgradeInfo.blood - nextLevel.blood);
                lblUpgradeArmor.text = "+" + MPHelper.FormatGameMoney(upgradeInfo.armor - nextLevel.armor);
                lblUpgradeRegain.text = "+" + MPHelper.FormatGameMoney(upgradeInfo.regain - nextLevel.regain);
                // Hides a cost label's parent when that price is zero.
                lblUpgradeGem.transform.parent.gameObject.SetActive(upgradeInfo.gemUpgrade > 0);
                lblUpgradeCoin.transform.parent.gameObject.SetActive(upgradeInfo.coinUpgrade > 0);
            }
            else
            {
                //Max level
                lblUpgradeGem.text = "Max level";
                lblUpgradeCoin.text = "Max level";
                upgradeInfoObj.SetActive(false);
            }
        }


        /// <summary>
        /// Free upgrade that only applies at level 1 and does nothing at any other level. It skips
        /// all currency checks but otherwise runs the same save steps as UpgradeCastle.
        /// </summary>
        public void UpgradeCastleTutorial()
        {
            if (curCastleModel.level == 1)
            {
                // Read before the increment, so this is the entry for the level being reached.
                var nextLevelUpInfor = curCastleModel.listLevelUp[curCastleModel.level];
                curCastleModel.level++;
                curCastleDBModel.level = curCastleModel.level;
                curCastleModel.slot = nextLevelUpInfor.slot;
                LoadCastleInfo();

                PlayerManager.GetInstance().SavePlayerData();
                if (SingletonClass<PlayerController>.Instance != null)
                {
                    SingletonClass<PlayerController>.Instance.UpdatePlayerData();
                }
                CastleManager.GetInstance().UpdateCastle(curCastleDBModel);
                SoundManager.GetInstance().PlaySound(SoundManager.LevelUpItem);
                PlayerManager.GetInstance().SaveCurrentUpgradeQuest(QuestModel.UpgradeQuestTarget.Castle);
            }
        }

        public void UpgradeCastle()
        {
            // Stops at the top of the table, which also keeps the index below in range.
            if (curCastleModel.level >= curCastleModel.listLevelUp.Count)
            {
                return;
            }
            var nextLevelUpInfor = curCastleModel.listLevelUp[curCastleModel.level];
            PlayerDataModel _playerData = GameDataManager.GetInstance().playerData._playerdata;

            // Cost is charged unless the castle is at level 1 and stageID is below 5; that case
            // upgrades for free, like UpgradeCastleTutorial.
            if (curCastleModel.level != 1 || _playerData.stageID >= 5)
            {
                // Both balances are checked before either is spent, so a failed check leaves the
                // currencies untouched.
                if (_playerData.diamond < nextLevelUpInfor.gemUpgrade)
                {
                    MainController.GetInstance().ShowAlertNoGem("", "Not enough gem to upgrade");
                    return;
                }

                if (_playerData.money < nextLevelUpInfor.coinUpgrade)
                {
                    MainController.GetInstance().ShowAlertNoCoins("", "Not enough coin to upgrade");
                    return;
                }

                _playerData.DecreaseMoney(nextLevelUpInfor.coinUpgrade, CurrencyDestination.Castle);
                _playerData.DecreaseDiamond(nextLevelUpInfor.gemUpgrade, CurrencyDestination.Castle);
            }
            // The level is raised on both models and the slot count is taken from the new level's
            // entry before redrawing, so LoadCastleInfo shows the new level.
            curCastleModel.level++;
            curCastleDBModel.level = curCastleModel.level;
            curCastleModel.slot = nextLevelUpInfor.slot;
            LoadCastleInfo();

            // Player data is saved after the currencies are deducted; the castle level reaches
            // CastleManager separately through UpdateCastle below.
            PlayerManager.GetInstance().SavePlayerData();
            if (SingletonClass<PlayerController>.Instance != null)
            {
                SingletonClass<PlayerController>.Instance.UpdatePlayerData();
            }
            CastleManager.GetInstance().UpdateCastle(curCastleDBModel);
            SoundManager.GetInstance().PlaySound(SoundManager.LevelUpItem);
            PlayerManager.GetInstance().SaveCurrentUpgradeQuest(QuestModel.UpgradeQuestTarget.Castle);
        }

        /// <summary>
        /// Support heroes still go to CastleSlotUI and show the drag object, but they return before
        /// the heroUISelect preview.
        /// </summary>
        public void SelectHero(CharacterModel _hero, GameObject selectCell)
        {
            castleSlotUI.OnSelectHero(_hero);
            heroSelect.SetActive(true);
            if (_hero.isSupport)
            {
                return;
            }
            heroUISelect.SetHeroData(_hero);
        }

        public void OnMoveHero(Vector2 pos)
        { }

        /// <summary>
        /// The drop position from MoveHeroUI goes to CastleSlotUI, which finishes the selection.
        /// </summary>
        public void EndMoveHero(Vector2 pos)
        {
            castleSlotUI.EndSelectHero(pos);
        }
    }
}
