using System.Collections.Generic;
using System.Linq;
using solrezo;
using solrezo.BaseController;
using solrezo.DataManager;
using solrezo.ui;
using solrezo.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Splash: MainController (kept across scenes), which loads the data and the save, then opens
    /// HomeScene. Its shared popups (the money popup with a cell per money pack of the game config)
    /// and GamePrefabsManager's art lists sit under it.
    /// </summary>
    public static class SplashScene
    {
        public static void Build()
        {
            MainController main = new GameObject("MainController").AddComponent<MainController>();

            AlertController alert = Fields.Popup<AlertController>(main, "popupAlert");
            Fields.Add<Button>(main, "btnAlertShop", alert.transform);

            PopupController confirm = Fields.Popup<PopupController>(main, "popupConfirm");
            foreach (string label in new[] { "lblConfirmTitle", "lblConfirmContent", "lblConfirmOk" })
            {
                Fields.Add<TextMeshProUGUI>(main, label, confirm.transform);
            }
            Fields.Add<Button>(main, "btnConfirmOk", confirm.transform);
            Fields.Add<Button>(main, "btnConfirmCancel", confirm.transform);

            GameObject addMoney = Fields.Hidden(main, "popupAddMoney");
            foreach (string label in new[] { "lblAddCoins", "lblAddGems", "lblAddStamina", "lblAddRaidTicket" })
            {
                Fields.Add<TextMeshProUGUI>(main, label, addMoney.transform);
            }
            GameObject money = Fields.Hidden(main, "popupMoney");
            GameConfiguration config = FileUtils.LoadJsonFileWithtextAsset<GameConfiguration>(new FullSerializer.fsSerializer(), GameTextAssets.GetInstance().GetGameConfig());
            foreach (IapItem item in config.iapItems)
            {
                ItemIAPController cell = null;
                // Built on its own so its labels exist before they are set.
                EngineLoop.Build(() => cell = Fields.Child<ItemIAPController>(money.transform, item.storeId));
                cell.ProductID = item.storeId;
                cell.lblMoney.text = MPHelper.FormatGameMoney(item.numCoins);
                cell.lblAmount.text = MPHelper.FormatGameMoney(item.numbDiamond);
                cell.gameObject.AddComponent<Button>().onClick.AddListener(() => IAPMoneyController.Instance().BuyConsumable(cell.ProductID));
            }

            PopupBonusPackUI pack = Fields.Popup<PopupBonusPackUI>(main, "popupBonusPack");
            Fields.Add<ItemBonusPackUI>(pack, "itemBonusCoins");
            Fields.Add<ItemBonusPackUI>(pack, "itemBonusGem");
            GameObject claim = Fields.Hidden(pack, "popupClaim");
            Fields.Set(pack, "listItemBonus", Tiles(pack.transform, "listItemBonus"));
            Fields.Set(pack, "listItemBonusClaim", Tiles(claim.transform, "listItemBonusClaim"));

            BuildItemDetail(Fields.Popup<DetailGameItemController>(main, "popupItemDetail"));
            BuildPrefabsManager(Fields.Child<GamePrefabsManager>(main.transform, "GamePrefabsManager"));
        }

        /// <summary>
        /// The five detail panels of a DetailGameItemController (or DetailBlackMarketItem), each with
        /// its script; one shows at a time.
        /// </summary>
        public static void BuildItemDetail(MonoBehaviour detail)
        {
            GameItemDetail item = Fields.Add(detail, "itemDetailObj").AddComponent<GameItemDetail>();
            Fields.Set(item, "listItemLineUI", Enumerable.Range(0, 5)
                .Select(i => Fields.Child<ItemLineUI>(item.transform, "line" + i)).ToArray());

            HeroUIController hero = Fields.Add(detail, "heroDetailObj").AddComponent<HeroUIController>();
            HeroSupportDetailUI ally = Fields.Add(detail, "alliesDetailObj").AddComponent<HeroSupportDetailUI>();
            HeroesTab.SetupHeroPanel(hero, false);
            HeroesTab.SetupAllyPanel(ally, ally.gameObject, false);
            PopupLootBoxInfo lootBox = Fields.Add(detail, "lootBoxDetail").AddComponent<PopupLootBoxInfo>();
            Fields.Set(lootBox, "listItemResult", Tiles(lootBox.transform, "listItemResult"));
            Fields.Add(detail, "recipeDetail").AddComponent<RecipeDetailUI>();
        }

        /// <summary>
        /// Art lists: rarity frames (4, by GameItemsType), loot boxes (5, by TreasureType), castles
        /// (5 levels), main hero (3) and ally (9) portraits by charID - 1.
        /// </summary>
        private static void BuildPrefabsManager(GamePrefabsManager prefabs)
        {
            Fields.Set(prefabs, "listImgRareBg", Sprites(4));
            Fields.Set(prefabs, "listImgRareBoder", Sprites(4));
            Fields.Set(prefabs, "listImgLootBoxes", Sprites(5));
            Fields.Set(prefabs, "listImgCastle", Sprites(5));
            Fields.Set(prefabs, "listImgMainHero", Sprites(3));
            Fields.Set(prefabs, "listImgSupport", Sprites(9));
            foreach (string sprite in new[] { "imgCoins", "imgGem", "imgRaidTicket", "imgRecipe" })
            {
                Fields.Set(prefabs, sprite, new Sprite());
            }
        }

        private static List<Sprite> Sprites(int count)
        {
            return Enumerable.Range(0, count).Select(i => new Sprite()).ToList();
        }

        /// <summary>A list holder with its first reward tile; the code clones more from it.</summary>
        public static List<ItemBonusPackUI> Tiles(Transform parent, string name)
        {
            GameObject list = Fields.Child(parent, name);
            return new List<ItemBonusPackUI> { Fields.Child<ItemBonusPackUI>(list.transform, "tile0") };
        }
    }
}
