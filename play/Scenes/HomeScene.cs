/*
 * Builds the home screen in one pass. First comes a HomeController with five tab objects, its fade
 * image, background and quest panel. Then a PlayerController, and a GamePopupController with the
 * home popups. Each tab's builder runs last. Order matters where a later step uses what an earlier
 * one made: the popups exist before HeroesTab.SetupPopups, and the listItemTab holder exists
 * before HeroesTab.Build.
 */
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
            // Only heroesTab stays active, so it is the tab seen at start; the other four are
            // built while inactive.
            foreach (GameObject tab in new[] { home.craftTab, home.fightTab, home.shopTab, home.upgradeTab })
            {
                tab.SetActive(false);
            }
            // heroesTab was just created, so this call makes the listItemTab child. HeroesTab's
            // inventory later finds it with Transform.Find, which returns null if this line moves
            // after HeroesTab.Build.
            home.listItemTab = Fields.Child(home.heroesTab.transform, "listItemTab");
            Image imgBg = Fields.Add<Image>(home, "imgBg");
            // The cover starts fully transparent (alpha 0) and inactive.
            imgBg.gameObject.AddComponent<CanvasGroup>().alpha = 0f;
            imgBg.gameObject.SetActive(false);

            HomeCanvasBackground background = Fields.Add<HomeCanvasBackground>(home, "_canvasBackground");
            foreach (string bg in new[] { "_bgShop", "_bgCraft", "_bgFight", "_bgUpgrade" })
            {
                Fields.Hidden(background, bg);
            }

            QuestPanel quests = Fields.Popup<QuestPanel>(home, "_questPanel");
            Fields.Set(quests, "questCellPrefab", Fields.Prefab<QuestCellUI>("QuestCell"));

            new GameObject("PlayerController").AddComponent<PlayerController>();

            GamePopupController popups = new GameObject("GamePopupController").AddComponent<GamePopupController>();
            Fields.Hidden(popups, "blackFilter");
            Fields.Popup<DailyGiftController>(popups, "popupDailyGift");
            Fields.Popup<TutorialEquipHero>(popups, "popupTutorialEquipHero");
            PopupItemsController items = Fields.Popup<PopupItemsController>(popups, "popupItems");
            GameObject upgradeHero = Fields.Hidden(popups, "popupUpgradeHero");
            GameObject evolutionHero = Fields.Hidden(popups, "popupEvolutionHero");
            PopupLootBoxInfo lootBox = Fields.Popup<PopupLootBoxInfo>(popups, "popupLootBoxInfo");
            // Same helper as the Splash popups: the result list holder starts with a single tile.
            Fields.Set(lootBox, "listItemResult", SplashScene.Tiles(lootBox.transform, "listItemResult"));
            DetailGameItemController reward = Fields.Popup<DetailGameItemController>(popups, "popupReward");
            // Gives the reward popup the same five detail panels as the item detail popup on
            // MainController.
            SplashScene.BuildItemDetail(reward);
            Fields.Button(reward.transform, "btnClose", popups.ClosePopup);
            // Must follow the creation of popupItems, popupUpgradeHero and popupEvolutionHero,
            // since it adds their scripts and close buttons.
            HeroesTab.SetupPopups(items, upgradeHero, evolutionHero);

            HeroesTab.Build(home.heroesTab);
            CraftTab.Build(home.craftTab);
            FightTab.Build(home.fightTab);
            ShopTab.Build(home.shopTab);
            UpgradeTab.Build(home.upgradeTab);
            DailyParts.Build(home.gameObject);
        }
    }
}
