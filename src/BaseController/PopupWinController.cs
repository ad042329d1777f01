/*
 * Drives the victory popup shown when a level is won. ShowPopupWin works out the star count (3 in
 * the tutorial, otherwise 1, 2 or 3 from the level mode) and starts three coroutines that share
 * curPopupStatus as a stage flag. ShowStarEndGame animates the stars and sets showReward.
 * ShowPopupReward polls until then, grants rewards, saves progress and sets showButton, which
 * releases ShowButtonFooter. The public actions (replay, next stage, home, doubled coins, next
 * mode) are wired to the footer buttons and read the level, stage record and coin bonus stored
 * during this sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using solrezo.model;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using solrezo.DataManager;
using DarkTonic.MasterAudio;
using Firebase.Analytics;
using solrezo.Items;
using solrezo.Character;
using Solrezo.DK.UI;

namespace solrezo.BaseController
{
    public class PopupWinController : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] listStar;
        [SerializeField]
        private GameObject[] listStarParticle;
        [SerializeField]
        private GameObject rewardObj;
        [SerializeField]
        private GameObject buttonObj;
        [SerializeField]
        private EnemyWaveManager enemyWaveManager;
        [SerializeField]
        private CastleIngameController castleIngameController;
        [SerializeField]
        private ItemEndGameRewardUI itemCoins;
        [SerializeField]
        private ItemEndGameRewardUI itemGems;
        [SerializeField]
        private ItemEndGameRewardUI[] listBonusRecipeUI;
        [SerializeField]
        private ItemEndGameRewardUI[] listMaterialsItemUI;
        [SerializeField]
        private HeroSupportDetailUI _heroUnlock;
        [SerializeField]
        private GameObject btnX2Coins;
        [SerializeField]
        private TextMeshProUGUI lblTips;
        [SerializeField]
        private TextMeshProUGUI lblUnlockMode;
        [SerializeField]
        private GameObject btnUnlockMode;

        /// <summary>
        /// Stage flag shared by the three coroutines; each waiting coroutine polls it every frame
        /// until its stage arrives.
        /// </summary>
        PopupWinStatus curPopupStatus;
        /// <summary>
        /// Set only outside the tutorial, so the reward, unlock and mode code must check istutorial
        /// or null before using it.
        /// </summary>
        LevelModel currentLevel;
        GameStageDBModel gameStageDBModel;

        bool istutorial;
        /// <summary>
        /// Coins granted on the win, kept so a completed rewarded video can add the same amount a
        /// second time.
        /// </summary>
        int coinBonus;
        int numbStar = 1;
        /// <summary>
        /// Entry point of the popup. It hides the tips and unlock-mode widgets, records the stage
        /// play and cleared mode, then starts the coroutine chain. The reward and button panels are
        /// hidden in the same frame, and the coroutines reactivate them later.
        /// </summary>
        public void ShowPopupWin()
        {
            if (lblTips != null)
            {
                lblTips.gameObject.SetActive(false);
            }
            if (btnUnlockMode != null)
            {
                btnUnlockMode.SetActive(false);
            }
            curPopupStatus = PopupWinStatus.showStar;
            // The tutorial branch skips all stage bookkeeping, which leaves currentLevel and
            // gameStageDBModel unset for the rest of the popup.
            istutorial = GamePlayController.GetInstance().isTutorial;
            if (istutorial)
            {
                numbStar = 3;
                // The tutorial always awards three stars and unlocks main hero 1 with its level
                // and evolution reset to 1.
                GameItemManager.GetInstance().UnlockMainHero(1);
                CharacterModel mainHero = GameDataManager.GetInstance().GetMainHero();
                mainHero.equip = false;
                if (mainHero != null)
                {
                    mainHero.level = 1;
                    mainHero.evolutionLevel = 1;
                }
                FirebaseAnalytics.LogEvent("finish_tutorial_scene");
            }
            else
            {
                currentLevel = enemyWaveManager.GetCurrentLevel();
                gameStageDBModel = GameStageManager.GetInstance().GetGameStage(currentLevel.zoneId, currentLevel.id);
                // Counts this win against the stage's daily play limit, which NextStageAction and
                // the raid screen compare with the level's dailyPlay.
                gameStageDBModel.dailyPlay++;
                PlayerManager.GetInstance().SaveCompleteStage(currentLevel.id);
                float curBlood = castleIngameController.GetCurCastleBlood();
                float maxBlood = castleIngameController.GetCastleBlood();
                float bloodRatio = curBlood / maxBlood;

                // The star count equals the mode's rank (Easy 1, Normal 2, Hard 3), and the
                // matching cleared-mode flag is set to 1. A mode outside these three cases keeps
                // the previous numbStar.
                switch (currentLevel.leveMode)
                {
                    case LevelMode.Easy:
                        numbStar = 1;
                        gameStageDBModel.easyMode = 1;
                        break;
                    case LevelMode.Normal:
                        numbStar = 2;
                        gameStageDBModel.normalMode = 1;
                        break;
                    case LevelMode.Hard:
                        numbStar = 3;
                        gameStageDBModel.hardMode = 1;
                        break;
                }
            }
            // The three coroutines start together. ShowPopupReward and ShowButtonFooter spin until
            // ShowStarEndGame moves curPopupStatus forward.
            StartCoroutine(ShowStarEndGame(numbStar));
            StartCoroutine(ShowPopupReward());
            StartCoroutine(ShowButtonFooter());
            rewardObj.SetActive(false);
            buttonObj.SetActive(false);
            // Lowers the background playlist so the win sound stands out.
            PlaylistController.InstanceByName("PlaylistController", true).PlaylistVolume = 0.4f;
            SoundManager.GetInstance().PlaySound(SoundManager.YouWin, 1f);
        }

        /// <summary>
        /// Lets the star animation be previewed from the inspector's context menu with three stars.
        /// </summary>
        [ContextMenu("ShowStarExample")]
        void ShowStarExample()
        { 
            StartCoroutine(ShowStarEndGame(3));
        }

        /// <summary>
        /// For n stars the wait before rewards is 0.6 + 0.5·n + 0.6 seconds, so 3 stars take 2.7 s.
        /// listStar and listStarParticle need at least _numbStar entries.
        /// </summary>
        IEnumerator ShowStarEndGame(int _numbStar)
        {
            yield return new WaitForSeconds(0.6f);
            for (int i = 0; i < _numbStar; ++i)
            {
                listStar[i].GetComponent<Animator>().Play("ShowStarEndGame");
                listStarParticle[i].SetActive(true);
                SoundManager.GetInstance().PlaySound("star_explore", 1f);
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(0.6f);
            curPopupStatus = PopupWinStatus.showReward;
        }
        /// <summary>
        /// Waits for the star stage, then grants and displays rewards. Tutorial and normal levels
        /// take separate branches. It then shows the footer, may unlock an ally, offers the next
        /// mode and advances the early-level tutorial progress.
        /// </summary>
        IEnumerator ShowPopupReward()
        {
            while (curPopupStatus != PopupWinStatus.showReward)
            {
                yield return new WaitForEndOfFrame();
            }
            rewardObj.SetActive(true);
            if (istutorial)
            {
                // Tutorial reward: 100 diamonds, tutorial step 1, main hero index 0 and the
                // ReadyTutorial pref. The hero is reset only when it sits at level 20 and
                // evolution 3.
                PlayerDataModel _playerdata = GameDataManager.GetInstance().playerData._playerdata;
                _playerdata.IncreaseDiamond(100, CurrencyDestination.UpgradingHero);
                _playerdata.Tutorial = 1;
                CharacterModel mainHero = GameDataManager.GetInstance().GetMainHero();
                if (mainHero.level == 20 && mainHero.evolutionLevel == 3)
                {
                    mainHero.level = 1;
                    mainHero.evolutionLevel = 1;
                }
                _playerdata.mainHero = 0;
                PlayerManager.GetInstance().SavePlayerData();
                PlayerPrefs.SetInt("ReadyTutorial", 1);
                PlayerPrefs.Save();
            }
            else
            {
                // Coins are the level's star-based bonus plus the money collected during the match
                // (enemyWaveManager.curMoney).
                coinBonus = currentLevel.GetBonusCoins(numbStar) + enemyWaveManager.curMoney;
                int gemBonus = 0;
                // Gems are paid only when this result beats the stage's best star count. For
                // example, a stored best of 1 and a Normal win (2) pays gems and stores 2, while a
                // later Easy win pays none. The stage record is saved on both paths so the
                // dailyPlay and mode changes persist.
                if (numbStar > gameStageDBModel.numbStar)
                {
                    gemBonus = currentLevel.GetBonusGem(numbStar);
                    gameStageDBModel.numbStar = numbStar;
                    GameStageManager.GetInstance().SaveGameStage(gameStageDBModel);
                }
                else
                {
                    gemBonus = 0;
                    GameStageManager.GetInstance().SaveGameStage(gameStageDBModel);
                }

                // Each reward widget is shown only for a positive amount. Both the legacy and the
                // TMP label are filled when present.
                itemCoins.gameObject.SetActive(coinBonus > 0);
                if (itemCoins.lblNumb != null)
                {
                    itemCoins.lblNumb.text = MPHelper.FormatGameMoney(coinBonus);
                }
                if (itemCoins.lblNumbTMP != null)
                {
                    itemCoins.lblNumbTMP.text = MPHelper.FormatGameMoney(coinBonus);
                }
                itemGems.gameObject.SetActive(gemBonus > 0);
                if (itemGems.lblNumb != null)
                {
                    itemGems.lblNumb.text = MPHelper.FormatGameMoney(gemBonus);
                }
                if (itemGems.lblNumbTMP != null)
                {
                    itemGems.lblNumbTMP.text = MPHelper.FormatGameMoney(gemBonus);
                }

                PlayerDataModel _playerdata = GameDataManager.GetInstance().playerData._playerdata;
                _playerdata.IncreaseMoney(coinBonus, CurrencyDestination.UpgradingHero);
                _playerdata.IncreaseDiamond(gemBonus, CurrencyDestination.UpgradingHero);
                // Advances saved progress. The stage id moves forward only within the player's
                // zone or an earlier one, and entering a later zone resets the stage id to 0.
                // Example: player at zone 1 stage 5 wins zone 2 stage 1, so the first test (5 < 1)
                // fails, the second sets zone 2 and stage 0.
                if (_playerdata.stageID < gameStageDBModel.stageID && _playerdata.zoneID <= gameStageDBModel.zoneID)
                {
                    _playerdata.stageID = gameStageDBModel.stageID;
                }
                if (_playerdata.zoneID < gameStageDBModel.zoneID)
                {
                    _playerdata.zoneID = gameStageDBModel.zoneID;
                    _playerdata.stageID = 0;
                }
                PlayerManager.GetInstance().SavePlayerData();

                // Each recipe bonus fills the UI slot with the same index; bonuses beyond the slot
                // count are not claimed here, and unused slots are hidden.
                var listBonusRecipe = currentLevel.GetBonusRecipe();

                for (int i = 0; i < listBonusRecipe.Count; i++)
                {
                    BonusRecipe bonus = listBonusRecipe[i];
                    if (i < listBonusRecipeUI.Length)
                    {
                        listBonusRecipeUI[i].ClaimRecipe(bonus);
                        listBonusRecipeUI[i].gameObject.SetActive(true);
                    }
                }
                for (int i = listBonusRecipe.Count; i < listBonusRecipeUI.Length; i++)
                {
                    listBonusRecipeUI[i].gameObject.SetActive(false);
                }

                // Materials follow the same slot-by-index pattern as recipes, with extra slots
                // hidden.
                List<BonusMaterial> listBonusMaterial = currentLevel.GetListBonusMaterial();
                for (int i = 0; i < listBonusMaterial.Count; i++)
                {
                    if (i < listMaterialsItemUI.Length)
                    {
                        listMaterialsItemUI[i].gameObject.SetActive(true);
                        listMaterialsItemUI[i].ClaimItem(listBonusMaterial[i]);
                    }
                }
                for (int i = listBonusMaterial.Count; i < listMaterialsItemUI.Length; i++)
                {
                    listMaterialsItemUI[i].gameObject.SetActive(false);
                }
                listBonusMaterial = null;
            }
            // The doubled-coins button is usable only when MPHelper reports an internet
            // connection.
            btnX2Coins.GetComponent<Button>().interactable = MPHelper.checkInternetAvail();
            // Two 0.3 s pauses stagger the tips label and the footer before the status moves to
            // showButton.
            yield return new WaitForSeconds(0.3f);
            if (lblTips != null)
                lblTips.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            curPopupStatus = PopupWinStatus.showButton;
            buttonObj.SetActive(true);
            // A level can grant an ally hero. If that id is not yet in listAllyHeroesDB, the
            // unlock popup is shown and a level 1 record with skill level "1" and no items is
            // added in memory and saved, so a replay does not grant it again.
            if (currentLevel != null && currentLevel.unlockAlliesID > 0)
            {
                if (!GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(currentLevel.unlockAlliesID))
                {
                    GamePopupInGameController.GetInstance().ShowPopupUnlockHero();
                    _heroUnlock.SetHeroData(GameDataManager.GetInstance().GetAlliesHeroWithID(currentLevel.unlockAlliesID));
                    AllyHeroesDBModel _heroDB = new AllyHeroesDBModel();
                    _heroDB.charID = currentLevel.unlockAlliesID;
                    _heroDB.level = 1;
                    _heroDB.items = "";
                    _heroDB.skillLevel = "1";
                    GameDataManager.GetInstance().playerData.listAllyHeroesDB[currentLevel.unlockAlliesID] = _heroDB;
                    PlayerManager.GetInstance().SaveAllyHeroes(_heroDB);
                }
            }
            // The unlock button offers the mode after the highest cleared one. It is hidden once
            // Hard is cleared and labelled for Hard or Normal otherwise; PlayNewMode applies the
            // same order.
            if (!istutorial)
            {
                if (gameStageDBModel.hardMode == 1)
                {
                    if (btnUnlockMode != null)
                    {
                        btnUnlockMode.SetActive(false);
                    }
                }
                else
                {
                    if (gameStageDBModel.normalMode == 1)
                    {
                        if (btnUnlockMode != null)
                        {
                            btnUnlockMode.SetActive(true);
                            lblUnlockMode.text = "Unlock Hard Mode";
                        }
                    }
                    else if (gameStageDBModel.easyMode == 1)
                    {
                        if (btnUnlockMode != null)
                        {
                            btnUnlockMode.SetActive(true);
                            lblUnlockMode.text = "Unlock Normal Mode";
                        }
                    }
                }
                LevelSaveModel curLevel = GameDataManager.GetInstance().curLevelSelect;
                GameStageManager.GetInstance().GetNextLevel(curLevel.id, curLevel.zoneID);

                FirebaseAnalytics.LogEvent("Win_Level_" + curLevel.id + "_" + curLevel.zoneID + "_" + currentLevel.leveMode);
                // Zone 1 levels 1–5 raise the tutorial step to 2, 3, 4, 6 and 7 respectively and
                // never lower it. When the resulting step is one of those values, ReadyTutorial is
                // set, the footer's second child and the unlock button are hidden, and the data is
                // saved. For example, a step already at 7 still matches after replaying level 1,
                // but a step of 8 does not.
                if (curLevel.zoneID == 1 && curLevel.id <= 5)
                {
                    PlayerDataModel _playerdata = GameDataManager.GetInstance().playerData._playerdata;
                    if (curLevel.id == 1)
                    {
                        if (_playerdata.Tutorial < 2)
                        {
                            _playerdata.Tutorial = 2;
                        }
                    }
                    else if (curLevel.id == 2)
                    {
                        if (_playerdata.Tutorial < 3)
                        {
                            _playerdata.Tutorial = 3;
                        }
                    }
                    else if (curLevel.id == 3)
                    {
                        if (_playerdata.Tutorial < 4)
                        {
                            _playerdata.Tutorial = 4;
                        }
                    }
                    else if (curLevel.id == 4)
                    {
                        if (_playerdata.Tutorial < 6)
                        {
                            _playerdata.Tutorial = 6;
                        }
                    }
                    else if (curLevel.id == 5)
                    {
                        if (_playerdata.Tutorial < 7)
                        {
                            _playerdata.Tutorial = 7;
                        }
                    }

                    if (_playerdata.Tutorial == 2 || _playerdata.Tutorial == 3 || _playerdata.Tutorial == 4 || _playerdata.Tutorial == 6 || _playerdata.Tutorial == 7)
                    {
                        PlayerPrefs.SetInt("ReadyTutorial", 1);
                        buttonObj.transform.GetChild(1).gameObject.SetActive(false);
                        if (btnUnlockMode != null)
                        {
                            btnUnlockMode.gameObject.SetActive(false);
                        }
                        PlayerManager.GetInstance().SavePlayerData();
                        PlayerPrefs.Save();
                    }
                    // Ads are requested after each win on zone 1 levels 1–5, whether or not the
                    // tutorial step changed.
                    MainController.GetInstance().ShowAds();
                }
            }
        }
        /// <summary>
        /// Activates the footer once ShowPopupReward reaches the button stage.
        /// </summary>
        IEnumerator ShowButtonFooter()
        {
            while (curPopupStatus != PopupWinStatus.showButton)
            {
                yield return new WaitForEndOfFrame();
            }
            buttonObj.SetActive(true);
        }
        public void ReplayAction()
        {
            MainController.GetInstance().goToScecen("GamePlayScene");
        }

        /// <summary>
        /// Moves the selection to the next level, or goes home when none exists. The next stage's
        /// mode is the one after its highest cleared mode (none → Easy, Easy → Normal, Normal or
        /// Hard → Hard), with stars set to match. The selection stays advanced even when the daily
        /// play limit sends the player home.
        /// </summary>
        public void NextStageAction()
        {
            LevelSaveModel curLevel = GameDataManager.GetInstance().curLevelSelect;
            GameDataManager.GetInstance().curLevelSelect = GameStageManager.GetInstance().GetNextLevel(curLevel.id, curLevel.zoneID);
            if (GameDataManager.GetInstance().curLevelSelect != null)
            {
                LevelModel nextStage = MapManager.GetInstance().GetLevel(GameDataManager.GetInstance().curLevelSelect);
                GameStageDBModel nextGameStageDBModel = GameStageManager.GetInstance().GetGameStage(GameDataManager.GetInstance().curLevelSelect.zoneID, GameDataManager.GetInstance().curLevelSelect.id);
                if (nextGameStageDBModel.hardMode == 1)
                {
                    nextGameStageDBModel.numbStar = 3;
                    nextStage.leveMode = LevelMode.Hard;
                }
                else if (nextGameStageDBModel.normalMode == 1)
                {
                    nextGameStageDBModel.numbStar = 2;
                    nextStage.leveMode = LevelMode.Hard;
                }
                else if (nextGameStageDBModel.easyMode == 1)
                {
                    nextGameStageDBModel.numbStar = 1;
                    nextStage.leveMode = LevelMode.Normal;
                }
                else
                {
                    nextGameStageDBModel.numbStar = 0;
                    nextStage.leveMode = LevelMode.Easy;
                }
                if (nextGameStageDBModel.dailyPlay >= nextStage.dailyPlay)
                {
                    MainController.GetInstance().ShowAlert("", "Maximum daily play");
                    MainController.GetInstance().goToScecen("HomeScene");
                    return;
                }
                MainController.GetInstance().goToScecen("GamePlayScene");
            }
            else
            {
                MainController.GetInstance().goToScecen("HomeScene");
            }
        }

        public void HomeAction()
        {
            MainController.GetInstance().goToScecen("HomeScene");
        }

        /// <summary>
        /// Shows a rewarded video only if the "rewardedVideo" placement is ready; otherwise the tap
        /// does nothing.
        /// </summary>
        public void X2GoldAction()
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }

        /// <summary>
        /// The button is disabled whatever the result, so each popup allows one attempt. A finished
        /// video adds coinBonus again, giving double coins in total, and the label shows coinBonus
        /// × 2.
        /// </summary>
        private void HandleShowResult(ShowResult result)
        {
            btnX2Coins.GetComponent<Button>().interactable = false;
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    GameDataManager.GetInstance().playerData._playerdata.IncreaseMoney(coinBonus, CurrencyDestination.UpgradingHero);
                    if (itemCoins.lblNumb != null)
                    {
                        itemCoins.lblNumb.text = MPHelper.FormatGameMoney(coinBonus * 2);
                    }
                    if (itemCoins.lblNumbTMP != null)
                    {
                        itemCoins.lblNumbTMP.text = MPHelper.FormatGameMoney(coinBonus * 2);
                    }
                    PlayerManager.GetInstance().SavePlayerData();
                    if (PlayerController.Instance != null)
                    {
                        PlayerController.Instance.UpdatePlayerData();
                    }
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
        }

        /// <summary>
        /// Switches the current level to the mode after the highest cleared one and reloads the
        /// gameplay scene. When neither Easy nor Normal is cleared, the mode is left unchanged.
        /// </summary>
        public void PlayNewMode()
        {
            if (gameStageDBModel.normalMode == 1)
            {
                currentLevel.leveMode = LevelMode.Hard;
            }
            else if (gameStageDBModel.easyMode == 1)
            {
                currentLevel.leveMode = LevelMode.Normal;
            }
            MainController.GetInstance().goToScecen("GamePlayScene");
        }

        /// <summary>
        /// Ordered stages of the popup sequence; only showStar, showReward and showButton are set
        /// in this class.
        /// </summary>
        private enum PopupWinStatus
        {
            showPopup = 1,
            showStar = 2,
            showReward = 3,
            showButton = 4,
        }
    }
}
