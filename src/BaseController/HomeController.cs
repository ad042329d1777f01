/*
 * Runs the home scene. It keeps a static instance, sets the frame rate from a PlayerPrefs flag,
 * and on Start picks one startup popup from the tutorial step and the login flags. Tab requests
 * come in as an int or a tabbar value, go through SelectTab methods that skip the tab already
 * current, and end in ShowTab(HomeTab). That method fades a background image in, swaps the active
 * tab object, and fades the image out. ResetData puts player progress back to starting values,
 * clears PlayerPrefs and reloads the Splash scene.
 */
using System.Collections.Generic;
using solrezo.DataManager;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    public class HomeController : BaseGameController
    {
        /// <summary>
        /// Set in Awake; it stays null until then, and the last HomeController to awake replaces
        /// any earlier one.
        /// </summary>
        private static HomeController instance;

        public GameObject heroesTab;
        public GameObject craftTab;
        public GameObject fightTab;
        public GameObject shopTab;
        public GameObject upgradeTab;

        /// <summary>
        /// The tab that was visible after the last finished fade; it stays null until the first
        /// swap completes.
        /// </summary>
        private GameObject curTab;

        [SerializeField] private Solrezo.DK.UI.QuestPanel _questPanel;
        [SerializeField] private Button _btnQuest;

        [SerializeField] private Solrezo.Base.HomeCanvasBackground _canvasBackground;
        [Header("Game Tabbar")]
        [SerializeField] private Solrezo.DK.UI.GameTabbar _tabbar; 

        /// <summary>
        /// ShowTab(int) maps indices through its own switch rather than these values, so index 0
        /// selects Shop there.
        /// </summary>
        public enum HomeTab
        {
            Heroes = 0,
            Craft = 1,
            Fight = 2,
            Shop = 3,
            Upgrade = 4,
        }

        /// <summary>
        /// Its default is Heroes, the enum's zero, so SelectTabHeroes does nothing until another
        /// tab has been selected, unless the Inspector sets another value.
        /// </summary>
        public HomeTab curHomeTab;

        public GameObject listItemTab;

        [SerializeField]
        Image imgBg;
        public bool HighFrameRate;

        private void Awake()
        {
            instance = this;
            // A missing key reads as 1, so the default is 60 fps; a stored 0 gives 30 fps.
            HighFrameRate = PlayerPrefs.GetInt("HIGH_FRAME_RATE", 1) == 1;
            Application.targetFrameRate = HighFrameRate ? 60 : 30;
        }

        public override void Start()
        {
            base.Start();
            CastleManager.GetInstance().GetCastleData();
            SoundManager.GetInstance().PlayBackgroundMusicOutGame();
            solrezo.ui.GameUIManager.GetInstance().inGamePlay = false;


            _btnQuest.onClick.AddListener(() =>
            {
                _questPanel.Show();
            });

            PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
            // When ReadyTutorial is 1, tutorial steps 0 to 2, 4, 6 and 7 show the tutorial popup
            // and nothing else. Otherwise step 5 shows the tutorial; failing that, a daily gift
            // flag shows the gift and resets daily play; failing that, a pack offer may appear.
            if (PlayerPrefs.GetInt("ReadyTutorial") == 1)
            {
                if (player.Tutorial < 3 || player.Tutorial == 4 || player.Tutorial == 6 || player.Tutorial == 7)
                {
                    StartCoroutine(ShowTutorial());
                }
            }
            else
            {
                if (player.Tutorial == 5)
                {
                    StartCoroutine(ShowTutorial());
                }
                else
                {
                    if (PlayerPrefs.GetInt("DailyGiftLogin") == 1)
                    {
                        ShowPopupDailyGift();
                        GameStageManager.GetInstance().ResetDailyPlay();
                    }
                    else
                    {
                        // The offer shows on the first play or whenever numbAds is a multiple of
                        // 4, including 0: 8 shows it and 9 does not. FirstPlay is then set so that
                        // only the ad count triggers it later.
                        if (PlayerPrefs.GetInt("FirstPlay", 0) == 0 || MainController.GetInstance().numbAds % 4 == 0)
                        {
                            PlayerPrefs.SetInt("FirstPlay", 1);

                            // A player who has not bought the starter pack is offered it; a player
                            // who has gets the special pack instead.
                            if (PlayerPrefs.GetInt("BuyStarterPack", 0) == 0)
                            {
                                MainController.GetInstance().ShowPopupBonusStartPack();
                            }
                            else
                            {
                                MainController.GetInstance().ShowPopupBonusSpecialPack();
                            }

                            PlayerPrefs.Save();
                        }
                    }
                }
            }
        }

        public override void Update()
        {
            Input.GetKeyDown(KeyCode.Escape);
        }

        public static HomeController GetInstance()
        {
            return instance;
        }

        private System.Collections.IEnumerator ShowTutorial()
        {
            // A 0.25 s delay before the tutorial popup; the daily gift popup below waits the same.
            yield return new WaitForSeconds(0.25f);
            GamePopupController.GetInstance().ShowPopupTutorialEquipHero();
        }

        public void ShowPopupDailyGift()
        {
            StartCoroutine(ShowDailyGift());
        }

        private System.Collections.IEnumerator ShowDailyGift()
        {
            yield return new WaitForSeconds(0.25f);
            GamePopupController.GetInstance().ShowPopupDailyGift();
        }


        public void ShowTab(int index)
        {

            // Index mapping: 0 Shop, 1 Craft, 2 Fight, 3 Heroes, 4 Upgrade; any other index is
            // only logged.
            switch (index)
            {
                case 0:
                    SelectTabShop();
                    break;
                case 1:
                    SelectTabCraft();
                    break;
                case 2:
                    SelectTabFight();
                    break;
                case 3:
                    SelectTabHeroes();
                    break;
                case 4:
                    SelectTabUpgrade();
                    break;
                default:
                    MPHelper.DebugLog("Tab out of index " + index);
                    break;
            }
            // The background is updated from the index cast to a Tabbar value, even when the
            // switch only logged it.
            _canvasBackground.UpdateBackground((Solrezo.DK.UI.GameTabbar.Tabbar)index);
        }

        public void ShowTab(Solrezo.DK.UI.GameTabbar.Tabbar tab, bool updateTabbar)
        {

            switch (tab)
            {
                case Solrezo.DK.UI.GameTabbar.Tabbar.Shop:
                    SelectTabShop();
                    break;
                case Solrezo.DK.UI.GameTabbar.Tabbar.Craft:
                    SelectTabCraft();
                    break;
                case Solrezo.DK.UI.GameTabbar.Tabbar.Fight:
                    SelectTabFight();
                    break;
                case Solrezo.DK.UI.GameTabbar.Tabbar.Heroes:
                    SelectTabHeroes();
                    break;
                case Solrezo.DK.UI.GameTabbar.Tabbar.Upgrade:
                    SelectTabUpgrade();
                    break;
                default:
                    MPHelper.DebugLog("No Tab " + tab);
                    break;
            }

            _canvasBackground.UpdateBackground(tab);
            // The tabbar widget is moved only when updateTabbar is true, so a caller can switch
            // tabs without changing the tabbar.
            if (updateTabbar)
            {
                _tabbar.ChangeTab(tab);
            }
        }

        public void SelectTabHeroes()
        {
            // Re-selecting the current tab returns early, so it plays no click sound and no fade.
            if (curHomeTab == HomeTab.Heroes)
            {
                return;
            }

            curHomeTab = HomeTab.Heroes;
            ShowTab(curHomeTab);
        }

        public void SelectTabCraft()
        {
            if (curHomeTab == HomeTab.Craft)
            {
                return;
            }

            curHomeTab = HomeTab.Craft;
            ShowTab(curHomeTab);
        }

        public void SelectTabFight()
        {
            if (curHomeTab == HomeTab.Fight)
            {
                return;
            }

            curHomeTab = HomeTab.Fight;
            ShowTab(curHomeTab);
        }

        public void SelectTabShop()
        {
            if (curHomeTab == HomeTab.Shop)
            {
                return;
            }

            curHomeTab = HomeTab.Shop;
            ShowTab(curHomeTab);
        }

        public void SelectTabUpgrade()
        {
            if (curHomeTab == HomeTab.Upgrade)
            {
                return;
            }

            curHomeTab = HomeTab.Upgrade;
            ShowTab(curHomeTab);
        }

        public void HideAllTabs()
        {
            heroesTab.SetActive(false);
            craftTab.SetActive(false);
            fightTab.SetActive(false);
            shopTab.SetActive(false);
            upgradeTab.SetActive(false);
            // After hiding all tabs, the current tab is turned back on, so it stays visible under
            // the fade until the swap in ShowTab turns it off.
            if (curTab != null)
            {
                curTab.SetActive(true);
            }
        }

        public void ShowTab(HomeTab tab)
        {
            HideAllTabs();
            // The background image fades to opaque over 0.3 s, the tabs are swapped, and then it
            // fades out over 0.3 s and is hidden: about 0.6 s per switch.
            imgBg.gameObject.SetActive(true);
            SoundManager.GetInstance().PlayButtonClick();

            GameObject _tabObj = null;
            switch (tab)
            {
                case HomeTab.Craft:
                    craftTab.SetActive(true);

                    // listItemTab is shared by the Craft and Heroes tabs; it is moved under
                    // whichever one is shown, and its local rotation is reset.
                    listItemTab.transform.SetParent(craftTab.transform);
                    listItemTab.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    _tabObj = craftTab;
                    break;

                case HomeTab.Fight:
                    fightTab.SetActive(true);
                    _tabObj = fightTab;
                    break;
                case HomeTab.Heroes:
                    heroesTab.SetActive(true);

                    listItemTab.transform.SetParent(heroesTab.transform);
                    listItemTab.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    _tabObj = heroesTab;
                    break;

                case HomeTab.Shop:
                    shopTab.SetActive(true);
                    _tabObj = shopTab;
                    break;

                case HomeTab.Upgrade:
                    upgradeTab.SetActive(true);
                    _tabObj = upgradeTab;
                    break;

                default:
                    _tabObj = fightTab;
                    break;
            }
            // The new tab is hidden until the background is fully opaque, and it is shown inside
            // the callback below.
            _tabObj.SetActive(false);
            LeanTween.alphaCanvas(imgBg.GetComponent<CanvasGroup>(), 1f, .3f).setOnComplete(() =>
            {
                _tabObj.SetActive(true);
                if (curTab != null)
                {
                    curTab.SetActive(false);
                }

                curTab = _tabObj;
                LeanTween.alphaCanvas(imgBg.GetComponent<CanvasGroup>(), 0f, .3f).setOnComplete(() =>
                {
                    imgBg.gameObject.SetActive(false);
                });

            });
        }

        public void ResetData()
        {
            // The castle reset is skipped when no CastleManager instance exists.
            if (CastleManager.GetInstance() != null)
            {
                CastleManager.GetInstance().ResetData();
            }
            PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
            // The player fields get their starting values and are saved before the data and stage
            // managers reset their own state.
            player.money = 0;
            player.diamond = 0;
            player.stamina = 500;
            player.level = 1;
            player.stageID = 0;
            player.zoneID = 1;
            player.raidTicket = 100;
            player.mainHero = 1;
            player.loginDay = 1;
            player.lastTimePlay = "";
            player.Tutorial = 0;
            player.coinLootBox = 5;
            player.gemLootBox = 1;
            player.DailyQuest = "";
            player.starBonus = 0;

            PlayerManager.GetInstance().SavePlayerData();
            GameDataManager.GetInstance().ResetData();
            GameStageManager.GetInstance().ResetData();

            // Clearing PlayerPrefs also removes keys read in this file, such as HIGH_FRAME_RATE,
            // FirstPlay, ReadyTutorial and DailyGiftLogin, so the next start behaves like a first
            // launch.
            PlayerPrefs.DeleteAll();
            GotoScene("Splash");
        }
    }
}
