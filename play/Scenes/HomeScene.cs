using solrezo.BaseController;
using solrezo.UI;
using Solrezo.Base;
using Solrezo.DK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// HomeScene: HomeController with its five tabs (heroes shown at start), the fade cover, the
    /// background, the tab bar, the quest panel, the top bar and the home popups. Each tab's
    /// contents, and the insides of the area popups, are built by that area's builder.
    /// </summary>
    public static class HomeScene
    {
        public static void Build()
        {
            HomeController home = new GameObject("HomeController").AddComponent<HomeController>();
            home.heroesTab = new GameObject("heroesTab");
            home.craftTab = new GameObject("craftTab");
            home.fightTab = new GameObject("fightTab");
            home.shopTab = new GameObject("shopTab");
            home.upgradeTab = new GameObject("upgradeTab");
            foreach (GameObject tab in new[] { home.craftTab, home.fightTab, home.shopTab, home.upgradeTab })
            {
                tab.SetActive(false);
            }
            home.listItemTab = Fields.Child(home.heroesTab.transform, "listItemTab");
            Image imgBg = Fields.Add<Image>(home, "imgBg");
            imgBg.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
            imgBg.gameObject.SetActive(false);

            HomeCanvasBackground background = Fields.Add<HomeCanvasBackground>(home, "_canvasBackground");
            foreach (string bg in new[] { "_bgShop", "_bgCraft", "_bgFight", "_bgUpgrade" })
            {
                Fields.Add(background, bg).SetActive(false);
            }
            Fields.Add<GameTabbar>(home, "_tabbar");

            QuestPanel quests = Fields.Add<QuestPanel>(home, "_questPanel");
            quests.gameObject.SetActive(false);
            GameObject questCell = EngineLoop.MakePrefab(new GameObject("QuestCell"));
            questCell.AddComponent<QuestCellUI>();
            Fields.Set(quests, "questCellPrefab", questCell);

            new GameObject("PlayerController").AddComponent<PlayerController>();

            GamePopupController popups = new GameObject("GamePopupController").AddComponent<GamePopupController>();
            Fields.Add(popups, "blackFilter").SetActive(false);
            DailyGiftController dailyGift = Popup<DailyGiftController>(popups, "popupDailyGift");
            TutorialEquipHero tutorial = Popup<TutorialEquipHero>(popups, "popupTutorialEquipHero");
            PopupItemsController items = Popup<PopupItemsController>(popups, "popupItems");
            GameObject upgradeHero = Fields.Add(popups, "popupUpgradeHero");
            upgradeHero.SetActive(false);
            GameObject evolutionHero = Fields.Add(popups, "popupEvolutionHero");
            evolutionHero.SetActive(false);
            PopupLootBoxInfo lootBox = Popup<PopupLootBoxInfo>(popups, "popupLootBoxInfo");
            Fields.Set(lootBox, "listItemResult", SplashScene.Tiles(lootBox.transform, "listItemResult"));
            SplashScene.BuildItemDetail(Popup<DetailGameItemController>(popups, "popupReward"));
            Fields.Child(popups.transform.Find("popupReward"), "btnClose").AddComponent<Button>().onClick.AddListener(popups.ClosePopup);
            // Area hooks: the insides of dailyGift, tutorial, items, upgradeHero and evolutionHero.
            HeroesTab.SetupPopups(items, upgradeHero, evolutionHero);

            HeroesTab.Build(home.heroesTab);
            CraftTab.Build(home.craftTab);
            FightTab.Build(home.fightTab);
            ShopTab.Build(home.shopTab);
            UpgradeTab.Build(home.upgradeTab);
            DailyParts.Build(home.gameObject);
        }

        /// <summary>A home popup under GamePopupController, inactive until shown.</summary>
        private static T Popup<T>(GamePopupController popups, string field) where T : Component
        {
            T popup = Fields.Add<T>(popups, field);
            popup.gameObject.SetActive(false);
            return popup;
        }
    }
}
