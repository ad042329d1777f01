/*
 * Runs a physics-driven prize wheel that the player spins after watching a rewarded video ad.
 * SpinAction alternates between Unity Ads and a Google rewarded video, and a completed view of
 * either calls SpinLuckySpin. SpinLuckySpin draws a slot index from a random number, stores it in
 * _curSpinItem and passes it to startWheel, which applies the torque for that index from
 * luckySpinForce. Update follows the Rigidbody2D, shaping the spin sound from its angular velocity
 * until it stops. finishWheel then grants the reward for _curSpinItem, saves player data and
 * stores the spin count that later draws read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using solrezo;
using solrezo.BaseController;
using solrezo.DataManager;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Solrezo.DK.UI;

public class LuckySpinWheel : MonoBehaviour
{
    private float[] luckySpinPecent = new float[]
    {
        0.25f, 0.15f, 0.05f, 0.0001f, 0.1f, 0.0001f, 0.2f, 0.02f, 0.05f, 0.01f, 0.17f, 0.01f
    };

    /// <summary>
    /// One torque per slot index 0 to 11, all negative, stepping mostly by 8; startWheel picks the
    /// entry by the chosen slot, so the order must match the slot indices used in finishWheel.
    /// </summary>
    private static float[] luckySpinForce = new float[]
    {
        -1720f, -1712f, -1704f, -1696f, -1688f, -1680f, -1672f, -1664f, -1656f, -1650f, -1642f, -1634f
    };

    /// <summary>
    /// Slot index shared between SpinLuckySpin, which sets it, and finishWheel, which reads it to
    /// choose the reward, so it must be set before the wheel is started.
    /// </summary>
    private int _curSpinItem = 3;
    /// <summary>
    /// True from startWheel until finishWheel; it blocks new spins and ad requests and tells Update
    /// to watch the wheel.
    /// </summary>
    private bool isWheel = false;

    public Rigidbody2D _rigbody;

    private float force;

    /// <summary>
    /// Counts SpinAction calls that got past the guards; its parity picks the ad network, and it
    /// grows even when no ad is shown.
    /// </summary>
    private int numbAds = 0;
    /// <summary>
    /// Guards against opening a second Unity ad while one is pending; cleared in HandleShowResult
    /// or at once when no ad is ready.
    /// </summary>
    private bool isShowAds = false;
    private RewardBasedVideoAd rewardBasedVideo;

    [SerializeField] private GameObject popupResult;
    [SerializeField] private Text lblMoneyResult;
    [SerializeField] private Image imgItems;
    [SerializeField] private Sprite[] listImgItem;

    public AudioSource FidgetSound;

    [SerializeField] private GameObject centerSpin;

    /// <summary>
    /// Spin count read from PlayerPrefs, starting at 1 on a new install, and increased once per
    /// finished spin.
    /// </summary>
    private int totalSpin;

    // Start is called before the first frame update
    void Start()
    {
        _rigbody = gameObject.GetComponent<Rigidbody2D>();
        // Idle drag; startWheel raises it to 0.75 for a spin and finishWheel sets it to 1.
        _rigbody.angularDrag = 0.4f;
        MobileAds.Initialize(AdsGoogleConfig.appId);

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // All handlers are attached before the first load request so the load result is not
        // missed.
        rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
        RequestRewardBasedVideo();
        totalSpin = PlayerPrefs.GetInt("luckySpinNumb", 1);
    }

    private void RequestRewardBasedVideo()
    {
        string adUnitId = AdsGoogleConfig.adUnitIdRewar;
        // create empty request
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    [ContextMenu("start Spin")]
    public void startWheel(int curSpinItem)
    {
        // Ignores calls while a spin is running, so a second reward cannot start a second spin.
        if (isWheel)
        {
            return;
        }

        isWheel = true;
        if (curSpinItem < 0) return;
        // Resetting to zero rotation and a fixed drag gives every spin the same starting state, so
        // where the wheel stops depends on the torque picked for the slot.
        _rigbody.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        force = luckySpinForce[curSpinItem];
        // AddTorque only acts on the next physics step; a small nonzero velocity keeps Update from
        // reading zero and ending the spin before the torque lands.
        _rigbody.angularVelocity = -1f;
        _rigbody.angularDrag = 0.75f;
        _rigbody.AddTorque(force);
        FidgetSound.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (isWheel)
        {
            // The reward is granted only when the body reports exactly zero angular velocity.
            if (Mathf.Abs(_rigbody.angularVelocity) == 0)
            {
                _rigbody.angularDrag = 1f;
                finishWheel();
            }

            // Speed of 70 degrees per second maps to pitch 1; for example 35 gives volume and
            // pitch 0.5, while 280 gives volume 1 and pitch 4, clamped to 3.
            var pitch = Mathf.Abs(_rigbody.angularVelocity) / 70f;
            if (pitch < 1f)
            {
                FidgetSound.volume = pitch;
            }
            else
            {
                FidgetSound.volume = 1f;
            }

            if (pitch > 3f)
            {
                pitch = 3f;
            }

            FidgetSound.pitch = pitch;
        }
    }

    private void SpinLuckySpin()
    {
        // Random.value lies in [0, 1]; each branch below takes a band of it, such as 0.3, which
        // falls in the 0.25 to 0.4 band and yields slot 1.
        float value = UnityEngine.Random.value;
        int itemWheel = 0;
        if (value <= 0.25f)
        {
            itemWheel = 0;
        }
        else if (value > 0.25f && value <= 0.4f)
        {
            itemWheel = 1;
        }
        else if (value > 0.4f && value <= 0.45f)
        {
            itemWheel = 2;
        }
        else if (value > 0.45f && value <= 0.4501f)
        {
            itemWheel = 7;
        }
        else if (value > 0.4501f && value <= 0.5501f)
        {
            itemWheel = 4;
        }
        else if (value > 0.5501f && value <= 0.5502f)
        {
            itemWheel = 8;
        }
        else if (value > 0.5502f && value <= 0.7502f)
        {
            itemWheel = 6;
        }
        else if (value > 0.7502f && value <= 0.7702f)
        {
            itemWheel = 7;
        }
        else if (value > 0.7702f && value <= 0.8202f)
        {
            itemWheel = 8;
        }
        else if (value > 0.8202f && value <= 0.8302f)
        {
            itemWheel = 9;
        }
        else if (value > 0.8302f && value <= 0.99f)
        {
            itemWheel = 10;
        }
        else if (value > 0.99f && value <= 1f)
        {
            itemWheel = 11;
        }

        _curSpinItem = itemWheel;
        Debug.LogError("==> item Id " + _curSpinItem);

        // Guaranteed-prize rule: every fifth spin while totalSpin is at most 5, then every tenth,
        // a slot below 6 is replaced.
        int checkSpinNumb = 10;
        if (totalSpin <= 5)
        {
            checkSpinNumb = 5;
        }

        // For example totalSpin 5 gives 5 % 5 == 0 and totalSpin 20 gives 20 % 10 == 0;
        // Random.Range with ints excludes the upper bound, so the new slot is 6 to 10.
        if (totalSpin % checkSpinNumb == 0 && _curSpinItem < 6)
        {
            _curSpinItem = UnityEngine.Random.Range(6, 11);
        }
        
        startWheel(_curSpinItem);
    }

    private void finishWheel()
    {

        gameObject.GetComponent<AudioSource>().Stop();
        isWheel = false;
        // Each case below follows the same order: change the currency or stamina, refresh the live
        // player controller if one exists, save, then show the popup with the amount.
        var playerData = GameDataManager.GetInstance().playerData._playerdata;
        switch (_curSpinItem)
        {
            case 0:
                playerData.IncreaseMoney(100, CurrencyDestination.SellItem);
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(100);
                break;
            case 1:
                // Stamina is changed directly on the data object, unlike money and diamonds, which
                // go through IncreaseMoney and IncreaseDiamond.
                playerData.stamina += 10;
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(0, 0, 10);
                break;
            case 2:
                playerData.IncreaseMoney(1000, CurrencyDestination.SellItem);
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(1000);
                break;
            case 4:
                playerData.IncreaseDiamond(5, CurrencyDestination.SellItem);
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(0, 5);
                break;
            case 6:
                playerData.stamina += 60;
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(0, 0, 60);
                break;
            case 7:
                playerData.IncreaseDiamond(100, CurrencyDestination.SellItem);
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(0, 100);
                break;
            case 8:
                playerData.IncreaseMoney(5000, CurrencyDestination.SellItem);
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(5000);
                break;
            case 9:
                playerData.IncreaseDiamond(200, CurrencyDestination.SellItem);
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(0, 200);
                break;
            case 10:
                playerData.IncreaseDiamond(50, CurrencyDestination.SellItem);
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(0, 50);
                break;
            case 11:
                playerData.IncreaseMoney(100000, CurrencyDestination.SellItem);
                if (PlayerController.Instance != null)
                    PlayerController.Instance.UpdatePlayerData();
                PlayerManager.GetInstance().SavePlayerData();
                MainController.GetInstance().ShowPopupAddMoney(100000);
                break;
            // Slots without a case, such as 3 and 5, grant nothing; the draw in SpinLuckySpin does
            // not produce them.
            default:
                break;
        }

        FidgetSound.Stop();
        // The count is saved only after a spin finishes, so the guaranteed-prize check in
        // SpinLuckySpin sees completed spins only.
        totalSpin++;
        PlayerPrefs.SetInt("luckySpinNumb", totalSpin);
        PlayerPrefs.Save();
        // The event name carries the running total, so each spin count is logged as its own event.
        FirebaseAnalytics.LogEvent("lucky_spin_total_" + totalSpin);
    }

    IEnumerator HidePopupResult()
    {
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// Spins with any torque but leaves isWheel false, so Update does not watch the spin and no
    /// reward is granted.
    /// </summary>
    [ContextMenu("SpinWithForce")]
    public void SpinWithForce(float _force)
    {
        _rigbody.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        _rigbody.angularVelocity = -1f;
        _rigbody.angularDrag = 0.75f;
        _rigbody.AddTorque(_force);
    }

    public void SpinAction()
    {
        if (isWheel)
        {
            return;
        }

        // Without a network connection no ad is tried and numbAds is left unchanged.
        if (!MPHelper.checkInternetAvail()) return;

        // Even counts use Unity Ads; odd counts use the Google rewarded video, falling back to
        // Unity Ads and reloading when it is not loaded.
        if (numbAds % 2 == 0)
        {
            OnShowUnity();
        }
        else
        {
            if (this.rewardBasedVideo.IsLoaded())
            {
                this.rewardBasedVideo.Show();
            }
            else
            {
               OnShowUnity();
               RequestRewardBasedVideo();
            }
        }

        numbAds++;
    }

    public void OnShowUnity()
    {
        if (isShowAds)
        {
            return;
        }

        isShowAds = true;
        Debug.LogError("OnShowUnity");

        // Check if UnityAds ready before calling Show method:
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // The result arrives later in HandleShowResult, which clears isShowAds and starts the
            // spin only for a finished view.
            var options = new ShowOptions {resultCallback = HandleShowResult};
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            isShowAds = false;
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        isShowAds = false;
        switch (result)
        {
            case ShowResult.Finished:
                SpinLuckySpin();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// A Google rewarded video is used once, so a new one is requested as soon as the old one
    /// closes.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
       RequestRewardBasedVideo();
    }

    /// <summary>
    /// The reward event starts the spin; startWheel's isWheel check ignores it if a spin is already
    /// running.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        SpinLuckySpin();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender,
        EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoLeftApplication event received");
    }
}
