/*
 * Runs the level detail panel from which a level can be played or raided (auto-cleared for
 * rewards). SetLevelData must be called first: it caches the player, level and stage record and
 * picks the mode. UpdateData then refreshes the labels, stars, raid buttons and reward preview.
 * RaidLevel checks stamina, the daily limit and tickets, caps the run count, and StartRaidLevel
 * rolls and merges the rewards, charges the costs, saves and refreshes. OnButtonPlayClick charges
 * stamina and loads the gameplay scene instead.
 */
using Solrezo.DK.UI;
using solrezo.DataManager;
using solrezo.Items;
using solrezo.model;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    public class RaidLevelController : MonoBehaviour
    {
        [SerializeField] private TMP_Text _txtLevel;
        [SerializeField] private Image[] _stars;
        [SerializeField] private Sprite _starOn;
        [SerializeField] private Sprite _starOff;
        [SerializeField] private Button btnRaidX1;
        [SerializeField] private Button btnRaidX10;
        [SerializeField] private TMP_Text _txtTicket;
        [SerializeField] private Button[] btnClose;
        [SerializeField] private Button _btnPlay;
        [SerializeField] private ItemEndGameRewardUI itemCoins;
        [SerializeField] private ItemEndGameRewardUI itemGems;
        [SerializeField] private ItemEndGameRewardUI[] listBonusRecipeUI;
        [SerializeField] private ItemEndGameRewardUI[] listMaterialsItemUI;
        /// <summary>
        /// Popup that receives the merged raid rewards for display.
        /// </summary>
        [SerializeField] private PopupRaid _raidPopup;

        /// <summary>
        /// One selector object per mode, indexed the same way as SelectGameMode's argument and
        /// (int)leveMode.
        /// </summary>
        [Header("Select Level Mode")]
        [SerializeField] private GameObject[] listLevelModeSelect;

        /// <summary>
        /// Blocks a second raid from starting while one is being processed; every exit from
        /// RaidLevel and the end of StartRaidLevel reset it.
        /// </summary>
        private bool _isInRaid;
        public bool IsInRaid { get => _isInRaid; set => _isInRaid = value; }

        GameStageDBModel gameStageDBModel;
        PlayerDataModel _myplayer;
        LevelModel currentLevel;
        LevelSaveModel curLevelSave;
        int numbRaid;
        int counterRaid;

        int coinRaid;
        int gemRaid;

        /// <summary>
        /// Falls back to a child named "BtnPlay" when the button is not assigned in the inspector.
        /// </summary>
        void Start()
        {
            if (!_btnPlay) { _btnPlay = transform.Find("BtnPlay")?.GetComponent<Button>();}
            _btnPlay?.onClick.AddListener(OnButtonPlayClick);
            
        }
        /// <summary>
        /// Picks the stored star count and mode from the highest cleared mode: Hard gives 3 stars
        /// and Hard, Normal gives 2 and Hard, Easy gives 1 and Normal, none gives 0 and Easy. It
        /// overwrites the record's numbStar in memory before refreshing the UI.
        /// </summary>
        public void SetLevelData(LevelModel _level, LevelSaveModel levelSave)
        {
            _myplayer = GameDataManager.GetInstance().playerData._playerdata;
            currentLevel = _level;
            curLevelSave = levelSave;
            gameStageDBModel = GameStageManager.GetInstance().GetGameStage(_level.zoneId, _level.id);
            if (gameStageDBModel.hardMode == 1)
            {
                gameStageDBModel.numbStar = 3;
                currentLevel.leveMode = LevelMode.Hard;
            }
            else if (gameStageDBModel.normalMode == 1)
            {
                gameStageDBModel.numbStar = 2;
                currentLevel.leveMode = LevelMode.Hard;
            }
            else if (gameStageDBModel.easyMode == 1)
            {
                gameStageDBModel.numbStar = 1;
                currentLevel.leveMode = LevelMode.Normal;
            }
            else
            {
                gameStageDBModel.numbStar = 0;
                currentLevel.leveMode = LevelMode.Easy;
            }
            UpdateData();
        }

        /// <summary>
        /// The title shows plays used against the daily limit, for example "Level 4 - TURN 3/5".
        /// Raiding is allowed only with 3 stars, which means only after Hard is cleared. Raid
        /// totals and merged reward lists are reset on every refresh.
        /// </summary>
        void UpdateData()
        {
            _txtLevel.text = $"Level {currentLevel.id} - TURN <size=90%><color=#FFA800>{gameStageDBModel.dailyPlay}/{currentLevel.dailyPlay}</color></size>";
            for (int i = 0; i < _stars.Length; ++i)
            {
                if (i < gameStageDBModel.numbStar)
                    _stars[i].sprite = _starOn;
                else
                    _stars[i].sprite = _starOff;
            }
            btnRaidX1.interactable = (gameStageDBModel.numbStar >= 3);
            btnRaidX10.interactable = (gameStageDBModel.numbStar >= 3);

            _txtTicket.text = _myplayer.raidTicket.ToString();
            coinRaid = 0;
            gemRaid = 0;
            listRecipeRaid.Clear();
            listItemsRaid.Clear();
            UpdateListReward();

            for (int i = 0; i < listLevelModeSelect.Length; i++)
            {
                listLevelModeSelect[i].SetActive(i == (int)currentLevel.leveMode);
            }
        }

        /// <summary>
        /// The preview shows coins when maxCoinRaid is positive and gems only when both the rate
        /// and the maximum are positive. Material and recipe slots show the level's entries by
        /// index and hide the rest.
        /// </summary>
        void UpdateListReward()
        {
            if (currentLevel.maxCoinRaid > 0)
            {
                itemCoins.gameObject.SetActive(true);
            }
            else
            {
                itemCoins.gameObject.SetActive(false);
            }

            if (currentLevel.gemRaidRate > 0 && currentLevel.maxGemRaid > 0)
            {
                itemGems.gameObject.SetActive(true);
            }
            else
            {
                itemGems.gameObject.SetActive(false);
            }

            for (int i = 0; i < listMaterialsItemUI.Length; i++)
            {
                if (i < currentLevel.listBonusMaterial.Count)
                {
                    listMaterialsItemUI[i].ShowItemBonusDetail(currentLevel.listBonusMaterial[i]);
                    listMaterialsItemUI[i].gameObject.SetActive(true);
                }
                else
                {
                    listMaterialsItemUI[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < listBonusRecipeUI.Length; i++)
            {
                if (i < currentLevel.listBonusRecipe.Count)
                {
                    listBonusRecipeUI[i].ShowRecipeDetail(currentLevel.listBonusRecipe[i]);
                    listBonusRecipeUI[i].gameObject.SetActive(true);
                }
                else
                {
                    listBonusRecipeUI[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Caps the requested run count by remaining daily plays, affordable stamina and tickets,
        /// taking the smallest. Example: limit 10 with 7 used, stamina 25 at 5 per run, 2 tickets,
        /// requested 10 → 3, then 5 (no change), then 2.
        /// </summary>
        public void RaidLevel(int _numbRaid)
        {
            if (IsInRaid)
            {
                MainController.GetInstance().ShowAlertNoCoins("", "Do not spam Raid!");
                return;
            }
            IsInRaid = true;
            numbRaid = _numbRaid;
            // Each rejection clears IsInRaid before returning, so the player can try again.
            if (_myplayer.stamina < currentLevel.stamina)
            {
                IsInRaid = false;
                MainController.GetInstance().ShowAlertNoCoins("", "Not enough stamina to play");
                return;
            }
            if (gameStageDBModel.dailyPlay >= currentLevel.dailyPlay)
            {
                IsInRaid = false;
                MainController.GetInstance().ShowAlert("", "Maximum daily play");
                return;
            }
            if (_myplayer.raidTicket <= 0)
            {
                IsInRaid = false;
                MainController.GetInstance().ShowAlertNoCoins("", "Not enough raid ticket to play");
                return;
            }
            int maxRaidByStamina = _myplayer.stamina / currentLevel.stamina;
            if (numbRaid > currentLevel.dailyPlay - gameStageDBModel.dailyPlay)
            {
                numbRaid = currentLevel.dailyPlay - gameStageDBModel.dailyPlay;
            }
            if (numbRaid > maxRaidByStamina)
            {
                numbRaid = maxRaidByStamina;
            }
            if (numbRaid > _myplayer.raidTicket)
            {
                numbRaid = _myplayer.raidTicket;
            }

            counterRaid = numbRaid;
            StartCoroutine(StartRaidLevel());
        }

        /// <summary>
        /// All runs are rolled in one pass and the rewards applied before the single yield. Coins
        /// and gems are summed, and recipes and materials are merged by id across runs.
        /// </summary>
        IEnumerator StartRaidLevel()
        {
            int totalCoin = 0;
            int totalGems = 0;
            for (int i = 0; i < numbRaid; ++i)
            {
                int coin = currentLevel.GetBonuRaidCoin();
                int gem = currentLevel.GetBonusRaidGem();
                totalCoin += coin;
                totalGems += gem;
                var listBonusRecipe = currentLevel.GetBonusRecipe();
                for (int j = 0; j < listBonusRecipe.Count; j++)
                {
                    AddBonusRecipe(listBonusRecipe[j]);
                }
                var listBonusMaterial = currentLevel.GetListBonusMaterial();
                for (int m = 0; m < listBonusMaterial.Count; m++)
                {
                    AddBonusMaterial(listBonusMaterial[m]);
                }
            }
            coinRaid += totalCoin;
            gemRaid += totalGems;
            _raidPopup.Show(listRecipeRaid, listItemsRaid, totalCoin, totalGems);

            PlayerDataModel _playerdata = GameDataManager.GetInstance().playerData._playerdata;
            // Costs scale with the run count. For example, 3 runs at 6 stamina each take 18
            // stamina, 3 tickets and add 3 to dailyPlay.
            _playerdata.IncreaseMoney(totalCoin, CurrencyDestination.Raid);
            _playerdata.IncreaseDiamond(totalGems, CurrencyDestination.Raid);
            _playerdata.raidTicket -= numbRaid;
            _playerdata.stamina -= currentLevel.stamina * numbRaid;
            gameStageDBModel.dailyPlay += numbRaid;
            PlayerManager.GetInstance().SavePlayerData();
            PlayerManager.GetInstance().SavePlayerData();

            if (PlayerController.Instance != null)
            {
                PlayerController.Instance.UpdatePlayerData();
            }
            GameStageManager.GetInstance().SaveGameStage(gameStageDBModel);
            // The refresh also clears the merged lists and raid totals for the next raid.
            UpdateData();
            IsInRaid = false;
            yield return null;
        }

        List<BonusRecipe> listRecipeRaid = new List<BonusRecipe>();
        /// <summary>
        /// Merges a recipe bonus into the list by recipeID: an existing entry gains its count, and
        /// a new id is appended.
        /// </summary>
        void AddBonusRecipe(BonusRecipe _bonusRecipe)
        {
            for (int i = 0; i < listRecipeRaid.Count; i++)
            {
                if (listRecipeRaid[i].recipeID == _bonusRecipe.recipeID)
                {
                    listRecipeRaid[i].numbRecipe += _bonusRecipe.numbRecipe;
                    return;
                }
            }
            listRecipeRaid.Add(_bonusRecipe);
        }
        void Claim()
        {
        }

        List<BonusMaterial> listItemsRaid = new List<BonusMaterial>();
        /// <summary>
        /// Merges a material bonus into the list by materialId in the same way as AddBonusRecipe.
        /// </summary>
        void AddBonusMaterial(BonusMaterial _bonusMaterial)
        {
            var materialItem = GameDataManager.GetInstance().GetItemWithId(_bonusMaterial.materialId);
            for (int i = 0; i < listItemsRaid.Count; i++)
            {
                if (listItemsRaid[i].materialId == _bonusMaterial.materialId)
                {
                    listItemsRaid[i].numbMaterial += _bonusMaterial.numbMaterial;
                    return;
                }
            }
            listItemsRaid.Add(_bonusMaterial);
        }

        /// <summary>
        /// Starting a normal play charges one stamina cost up front. Tickets are not used here, and
        /// dailyPlay is counted by the win popup instead. The chosen level and its save record are
        /// stored in GameDataManager before the gameplay scene loads.
        /// </summary>
        void OnButtonPlayClick()
        {
            PlayerDataModel _playerdata = GameDataManager.GetInstance().playerData._playerdata;
            if (_playerdata.stamina < currentLevel.stamina)
            {
                MainController.GetInstance().ShowAlertNoCoins("", "Not enough stamina to play");
                return;
            }
            if (gameStageDBModel.dailyPlay >= currentLevel.dailyPlay)
            {
                MainController.GetInstance().ShowAlert("", "Maximum daily play");
                return;
            }
            _playerdata.stamina -= currentLevel.stamina;
            GameDataManager.GetInstance().curLevelSelect = curLevelSave;
            GameDataManager.GetInstance().levelSelect = currentLevel;
            MainController.GetInstance().goToScecen("GamePlayScene");
            PlayerManager.GetInstance().SavePlayerData();
            GameStageManager.GetInstance().SaveGameStage(gameStageDBModel);
        }
        /// <summary>
        /// Normal needs Easy cleared and Hard needs Normal cleared. A refused choice returns before
        /// the selectors change. An index outside 0–2 keeps the mode but turns off every selector
        /// whose index differs from it.
        /// </summary>
        public void SelectGameMode(int gameMode)
        {
            switch (gameMode)
            {
                case 0:
                    currentLevel.leveMode = LevelMode.Easy;
                    break;
                case 1:
                    if (gameStageDBModel.easyMode == 0)
                    {
                        MainController.GetInstance().ShowAlert("", "Need pass easy mode");
                        return;
                    }
                    currentLevel.leveMode = LevelMode.Normal;
                    break;
                case 2:
                    if (gameStageDBModel.normalMode == 0)
                    {
                        MainController.GetInstance().ShowAlert("", "Need pass normal mode");
                        return;
                    }
                    currentLevel.leveMode = LevelMode.Hard;
                    break;
            }

            for (int i = 0; i < listLevelModeSelect.Length; i++)
            {
                listLevelModeSelect[i].SetActive(i == gameMode);
            }
        }
    }
}
