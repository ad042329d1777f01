/*
 * Drives the defeat popup. ShowPopupLose works out the coin and gem rewards, shows them, credits
 * and saves them, freezes time and logs a loss event. The buttons then restore timescale and load
 * a scene, or play a rewarded ad that pays the coin reward once more.
 */
using System;
using solrezo.BaseController;
using solrezo.DataManager;
using solrezo.Items;
using solrezo.model;
using solrezo.Utils;
using solrezo;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Solrezo.DK.UI;
using TMPro;

public class PopupLoseController : MonoBehaviour
{
    [SerializeField]
    private EnemyWaveManager enemyWaveManager;

    [SerializeField]
    private CastleIngameController castleIngameController;

    [SerializeField]
    private ItemEndGameRewardUI itemCoins;

    [SerializeField]
    private ItemEndGameRewardUI itemGems;

    [SerializeField]
    private GameObject btnX2Coins;

    [SerializeField]
    private TextMeshProUGUI lblTips;
    /// <summary>
    /// Set by ShowPopupLose and reused by HandleShowResult, so the popup has to be shown before the
    /// ad bonus can pay out.
    /// </summary>
    private Int32 coinBonus;


    public void ShowPopupLose()
    {
        LevelModel levelData = this.enemyWaveManager.GetCurrentLevel();

        int coin = levelData.GetBonusCoins(0);
        // Coins are the level's bonus plus the money earned during the run; for example, 50 + 120
        // gives 170.
        coinBonus = coin + this.enemyWaveManager.curMoney;

        int gem = levelData.GetBonusGem(0);

        // The gem row is hidden when there is nothing to give, but its labels are still filled
        // below.
        this.itemGems.gameObject.SetActive(gem > 0);

        // Each reward row may use a legacy Text, a TextMeshPro label, or both; whichever is set
        // gets the value.
        if (itemCoins.lblNumb != null)
        {
            this.itemCoins.lblNumb.text = MPHelper.FormatGameMoney(coinBonus);
        }

        if (itemCoins.lblNumbTMP != null)
        {
            this.itemCoins.lblNumbTMP.text = MPHelper.FormatGameMoney(coinBonus);
        }

        if (itemGems.lblNumb != null)
        {
            this.itemGems.lblNumb.text = MPHelper.FormatGameMoney(gem);
        }
        
        if (itemGems.lblNumbTMP != null)
        {
            this.itemGems.lblNumbTMP.text = MPHelper.FormatGameMoney(gem);
        }
        

        PlayerDataModel playerData = GameDataManager.GetInstance().playerData._playerdata;
        playerData.IncreaseMoney(coinBonus, CurrencyDestination.Ingame);
        playerData.IncreaseDiamond(gem, CurrencyDestination.Ingame);
        // Rewards are saved as soon as they are credited, before the player picks any button.
        PlayerManager.GetInstance().SavePlayerData();
        SoundManager.GetInstance().PlaySound(SoundManager.YouLose, 1f);
        // Time stops behind the popup. Replay and Home restore scale 1 before loading, because the
        // timescale carries over into the next scene.
        GamePlayController.GetInstance().SetTimeScale(0);
        // The double-coins button works only when a connection is available.
        btnX2Coins.GetComponent<Button>().interactable = MPHelper.checkInternetAvail();
        
        Firebase.Analytics.FirebaseAnalytics.LogEvent("lose_level_" + levelData.id+"_"+ levelData.zoneId +"_"+ (int)levelData.leveMode);
    }

    public void ReplayAction()
    {
        GamePlayController.GetInstance().SetTimeScale(1);
        MainController.GetInstance().goToScecen("GamePlayScene");
    }

    public void NextStageAction()
    {
    }

    public void HomeAction()
    {
        GamePlayController.GetInstance().SetTimeScale(1);
        MainController.GetInstance().goToScecen("HomeScene");
    }

    public void X2GoldAction()
    {
        // If no ad is ready, the tap does nothing.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        // The button is disabled whatever the result, so each ShowPopupLose allows only one ad
        // reward.
        btnX2Coins.GetComponent<Button>().interactable = false;
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                PlayerDataModel playerData = GameDataManager.GetInstance().playerData._playerdata;
                // Adds coinBonus a second time and shows the doubled total; for example, 170
                // credited earlier becomes 340 shown.
                playerData.IncreaseMoney(coinBonus, CurrencyDestination.Ingame);
                if (itemCoins.lblNumb != null)
                {
                    this.itemCoins.lblNumb.text = MPHelper.FormatGameMoney(coinBonus * 2);
                }

                if (itemCoins.lblNumbTMP != null)
                {
                    this.itemCoins.lblNumbTMP.text = MPHelper.FormatGameMoney(coinBonus * 2);
                }

                PlayerManager.GetInstance().SavePlayerData();
                // Refreshes the player display only when a PlayerController exists in this scene.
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
}
