using System;
using System.Collections;
using FullSerializer;
using solrezo;
using solrezo.BaseController;
using solrezo.DataManager;
using solrezo.model;
using solrezo.ui;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// App-wide controller, kept across scenes. In the Splash scene it loads the game data and the
/// save, checks the daily login and opens the tutorial battle for a new player (tutorial step 0),
/// else HomeScene; it also loads scenes and shows the shared popups (alerts, confirm, rewards,
/// money shop, bonus packs, item details).
/// </summary>
public class MainController : MonoBehaviour
{
    private static MainController instance;

    /// <summary>
    /// Interstitial ads shown this session; Home offers a pack whenever it is a multiple of 4.
    /// </summary>
    public int numbAds;

    public PopupController popupConfirm;

    [SerializeField] private AlertController popupAlert;
    [SerializeField] private Button btnAlertShop;
    [SerializeField] private TMP_Text lblConfirmTitle, lblConfirmContent, lblConfirmOk;
    [SerializeField] private Button btnConfirmOk, btnConfirmCancel;
    [SerializeField] private GameObject popupAddMoney;
    [SerializeField] private TMP_Text lblAddCoins, lblAddGems, lblAddStamina, lblAddRaidTicket;
    [SerializeField] private GameObject popupMoney;
    [SerializeField] private PopupBonusPackUI popupBonusPack;
    [SerializeField] private DetailGameItemController popupItemDetail;

    private Action confirmOk, confirmCancel;
    private ListInAppIAPSave listInAppPack;

    public static MainController GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// A Splash scene loaded again (after a reset) brings a new controller, which replaces the
    /// kept one and loads everything again.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        popupAlert.gameObject.SetActive(false);
        popupConfirm.gameObject.SetActive(false);
        popupAddMoney.SetActive(false);
        popupMoney.SetActive(false);
        popupBonusPack.gameObject.SetActive(false);
        popupItemDetail.gameObject.SetActive(false);

        btnAlertShop.onClick.AddListener(() =>
        {
            popupAlert.gameObject.SetActive(false);
            ShowPopupMoney();
        });
        btnConfirmOk.onClick.AddListener(ConfirmOk);
        btnConfirmCancel.onClick.AddListener(ConfirmCancel);
    }

    private void Start()
    {
        StartCoroutine(LoadGame());
    }

    private IEnumerator LoadGame()
    {
        yield return GameDataManager.GameDataManagerGetDataStart();
        CheckDailyLogin();
        GameDataManager data = GameDataManager.GetInstance();
        goToScecen(data.playerData._playerdata.Tutorial == 0 ? data.TutorialScene : data.HomeScene);
    }

    /// <summary>
    /// The first start on a new day (lastTimePlay is not today) makes the daily gift claimable
    /// and starts the daily quests over. Claiming the gift moves loginDay on and stamps
    /// lastTimePlay (DailyBonusItemUI), so the flag stays set until the gift is taken.
    /// </summary>
    private void CheckDailyLogin()
    {
        PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
        if (player.lastTimePlay != PlayerManager.GetInstance().GetCurrentDate())
        {
            PlayerPrefs.SetInt("DailyGiftLogin", 1);
            PlayerPrefs.Save();
            PlayerManager.GetInstance().ResetDailyQuest();
        }
    }

    public void goToScecen(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void ShowAds()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video", new ShowOptions { resultCallback = result => numbAds++ });
        }
    }

    public void ShowAlert(string title, string content)
    {
        btnAlertShop.gameObject.SetActive(false);
        popupAlert.ShowAlert(title, content);
        popupAlert.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same alert, with a button that leads to the money shop.
    /// </summary>
    public void ShowAlertNoCoins(string title, string content)
    {
        ShowAlert(title, content);
        btnAlertShop.gameObject.SetActive(true);
    }

    public void ShowAlertNoGem(string title, string content)
    {
        ShowAlertNoCoins(title, content);
    }

    /// <summary>
    /// The OK action closes the popup itself when it succeeds (the callers do); Cancel closes it
    /// and runs onCancel.
    /// </summary>
    public void ShowPopupConfirm(string title, string content, string okLabel, Action onOk, Action onCancel)
    {
        confirmOk = onOk;
        confirmCancel = onCancel;
        lblConfirmTitle.text = title;
        lblConfirmContent.text = content;
        lblConfirmOk.text = okLabel;
        popupConfirm.ShowPopup();
    }

    private void ConfirmOk()
    {
        confirmOk?.Invoke();
    }

    private void ConfirmCancel()
    {
        popupConfirm.ClosePopup();
        Action cancel = confirmCancel;
        confirmOk = null;
        confirmCancel = null;
        cancel?.Invoke();
    }

    /// <summary>
    /// Shows what the player has just received; the amounts are already credited by the caller.
    /// A zero amount hides its line.
    /// </summary>
    public void ShowPopupAddMoney(long coins, long gems = 0, long stamina = 0, long raidTicket = 0)
    {
        SetAmount(lblAddCoins, coins);
        SetAmount(lblAddGems, gems);
        SetAmount(lblAddStamina, stamina);
        SetAmount(lblAddRaidTicket, raidTicket);
        popupAddMoney.SetActive(true);
    }

    private void SetAmount(TMP_Text label, long amount)
    {
        label.gameObject.SetActive(amount > 0);
        label.text = "+" + amount;
    }

    public void ShowPopupMoney()
    {
        popupMoney.SetActive(true);
    }

    public void ShowPopupBonusStartPack()
    {
        ShowBonusPack(GetBonusPack(true));
    }

    public void ShowPopupBonusSpecialPack()
    {
        ShowBonusPack(GetBonusPack(false));
    }

    /// <summary>
    /// Pack ids 20 to 29 are the starter packs (as PopupBonusPackUI treats them); the special
    /// pack is the first other pack marked specialPack.
    /// </summary>
    private InAppModel GetBonusPack(bool starter)
    {
        if (listInAppPack == null)
        {
            listInAppPack = FileUtils.LoadJsonFile<ListInAppIAPSave>(new fsSerializer(), "BonusPack");
        }
        foreach (InAppModel pack in listInAppPack.listInAppModel)
        {
            bool isStarter = pack.packID >= 20 && pack.packID < 30;
            if (starter ? isStarter : (!isStarter && pack.specialPack))
            {
                return pack;
            }
        }
        return null;
    }

    private void ShowBonusPack(InAppModel pack)
    {
        if (pack == null)
        {
            return;
        }
        popupBonusPack.gameObject.SetActive(true);
        popupBonusPack.SetBonusPackData(pack);
    }

    public void ShowPopupItemDetail(BonusItems item)
    {
        popupItemDetail.gameObject.SetActive(true);
        popupItemDetail.ShowGameItemDetail(item);
    }

    public void OpenLootBox(TreaSureModel lootBox, int numbOpen)
    {
        popupItemDetail.gameObject.SetActive(true);
        popupItemDetail.OpenLootBox(lootBox, numbOpen);
    }
}
