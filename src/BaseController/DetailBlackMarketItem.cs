/*
 * Shows one black-market offer and runs its purchase. ShowGameItemDetail stores the offer in
 * curItem, shows either gem or coin price widgets with the discounted price and sale badge, and
 * then turns on the one detail panel that fits the reward type. BuyItem reads that stored offer,
 * so ShowGameItemDetail must run first. BuyItem checks the balance, asks for confirmation, then
 * spends the currency, grants the reward through GameItemManager, saves player data and refreshes
 * the player UI. CheckHeroOwner stops a purchase of a hero the player already owns.
 */
using UnityEngine;
using solrezo.model;
using solrezo.DataManager;
using solrezo.Items;
using solrezo.Character;
using UnityEngine.UI;
using Firebase.Analytics;
using Solrezo.DK.UI;

namespace solrezo.BaseController
{
    public class DetailBlackMarketItem : MonoBehaviour
    {

        /// <summary>
        /// Five mutually exclusive detail panels; each reward-type branch turns on exactly one and
        /// turns off the other four.
        /// </summary>
        [SerializeField]
        private GameObject itemDetailObj, heroDetailObj, alliesDetailObj, lootBoxDetail, recipeDetail;
        /// <summary>
        /// Parallel sets of price widgets. Every object in an array is switched together, so the
        /// same price can appear in several places.
        /// </summary>
        [SerializeField]
        private GameObject[] gemObj, coinObj, saleObj;

        [SerializeField]
        private Text[] lblGems, lblCoins, lblSale;

        /// <summary>
        /// The offer last passed to ShowGameItemDetail, which BuyItem and its confirmation
        /// callbacks read later.
        /// </summary>
        private BlackMarketItemModel curItem;


        public void ShowGameItemDetail(BlackMarketItemModel _blackMarketItem)
        {

            curItem = _blackMarketItem;

            BonusItems bonusItem = _blackMarketItem.items;
            // Offers with coinsOnly set are priced in coins. All other offers are priced in gems,
            // and the coin widgets are hidden.
            if (!curItem.coinsOnly)
            {
                for (int i = 0; i < gemObj.Length; i++)
                {
                    gemObj[i].SetActive(true);
                }
                for (int i = 0; i < coinObj.Length; i++)
                {
                    coinObj[i].SetActive(false);
                }
                for (int i = 0; i < saleObj.Length; i++)
                {
                    // The sale badge appears only for a positive sale value; a sale of 15 shows
                    // "-15%".
                    saleObj[i].SetActive(bonusItem.sale > 0);
                }

                for (int i = 0; i < lblGems.Length; i++)
                {
                    // Shows the net price, gem minus gemSale: an offer of 100 with gemSale 20
                    // shows 80. BuyItem charges the same difference.
                    lblGems[i].text = MPHelper.FormatGameMoney(curItem.gem - curItem.gemSale);
                }

                for (int i = 0; i < lblSale.Length; i++)
                {
                    lblSale[i].text = "-" + bonusItem.sale + "%";
                }
            }
            else
            {
                for (int i = 0; i < gemObj.Length; i++)
                {
                    gemObj[i].SetActive(false);
                }
                for (int i = 0; i < coinObj.Length; i++)
                {
                    coinObj[i].SetActive(true);
                }
                for (int i = 0; i < saleObj.Length; i++)
                {
                    saleObj[i].SetActive(bonusItem.sale > 0);
                }

                for (int i = 0; i < lblCoins.Length; i++)
                {
                    // The coin branch uses the same rule with coins minus coinSale.
                    lblCoins[i].text = MPHelper.FormatGameMoney(curItem.coins - curItem.coinSale);
                }

                for (int i = 0; i < lblSale.Length; i++)
                {
                    lblSale[i].text = "-" + bonusItem.sale + "%";
                }
            }

            switch (bonusItem.bonusItemTypes)
            {
                case BonusItems.BonusItemType.ItemWeapon:
                case BonusItems.BonusItemType.ItemArmor:
                case BonusItems.BonusItemType.ItemArtifact:
                case BonusItems.BonusItemType.Material:

                    // Within this section curItem is the local item model, not the black-market
                    // offer field.
                    ItemModel curItem = GameDataManager.GetInstance().GetItemWithId(bonusItem.itemID);
                    GameItemsType gameItemType = curItem.gameItemType;

                    itemDetailObj.SetActive(true);
                    heroDetailObj.SetActive(false);
                    alliesDetailObj.SetActive(false);
                    lootBoxDetail.SetActive(false);
                    recipeDetail.SetActive(false);

                    // Passes null as the second argument to SetItemDetail.
                    itemDetailObj.GetComponent<solrezo.UI.GameItemDetail>().SetItemDetail(curItem, null);

                    break;
                case BonusItems.BonusItemType.MainHero:

                    CharacterModel mainHero = GameDataManager.GetInstance().GetMainHeroWithId(bonusItem.itemID);
                    GameItemsType mainHeroItemType = mainHero.gameItemType;

                    itemDetailObj.SetActive(false);
                    heroDetailObj.SetActive(true);
                    alliesDetailObj.SetActive(false);
                    lootBoxDetail.SetActive(false);
                    recipeDetail.SetActive(false);

                    heroDetailObj.GetComponent<HeroUIController>().SetHeroData(mainHero);

                    break;
                case BonusItems.BonusItemType.AllyHero:

                    CharacterModel heroSupport = GameDataManager.GetInstance().GetAlliesHeroWithID(bonusItem.itemID);
                    GameItemsType heroSupportItemType = heroSupport.gameItemType;

                    itemDetailObj.SetActive(false);
                    heroDetailObj.SetActive(false);
                    alliesDetailObj.SetActive(true);
                    lootBoxDetail.SetActive(false);
                    recipeDetail.SetActive(false);

                    alliesDetailObj.GetComponent<HeroSupportDetailUI>().SetHeroData(heroSupport);

                    break;
                case BonusItems.BonusItemType.LootBox:

                    TreaSureModel lootBoxItem = LootBoxManager.GetInstance().GetTreaSureModelWithID(bonusItem.itemID);

                    itemDetailObj.SetActive(false);
                    heroDetailObj.SetActive(false);
                    alliesDetailObj.SetActive(false);
                    lootBoxDetail.SetActive(true);
                    recipeDetail.SetActive(false);

                    lootBoxDetail.GetComponent<PopupLootBoxInfo>().SetLootBoxData(lootBoxItem);

                    break;
                case BonusItems.BonusItemType.Recipe:


                    CraftModel recipeItem = CraftManager.GetInstance().GetCraftModelByID(bonusItem.itemID);
                    GameItemsType gameItemTypeRecipe = recipeItem.gameItemType;

                    itemDetailObj.SetActive(false);
                    heroDetailObj.SetActive(false);
                    alliesDetailObj.SetActive(false);
                    lootBoxDetail.SetActive(false);
                    recipeDetail.SetActive(true);

                    recipeDetail.GetComponent<solrezo.UI.RecipeDetailUI>().SetRecipeDetail(recipeItem);

                    break;
                // These reward types show no detail panel, and whatever panel was active from an
                // earlier call stays active.
                case BonusItems.BonusItemType.BlackMarketItem:

                case BonusItems.BonusItemType.RaidTicket:
				case BonusItems.BonusItemType.IAPPack:

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Needs curItem to be set by ShowGameItemDetail. The balance check happens before the
        /// confirm dialog, so the player never sees a confirmation for an offer they cannot afford.
        /// </summary>
        public void BuyItem(){

            PlayerDataModel _myplayer = GameDataManager.GetInstance().playerData._playerdata;
            if(!curItem.coinsOnly){//check gem
                int gemBuy = curItem.gem - curItem.gemSale;
                // A balance equal to the net price passes: 80 gems buys an item priced 100 with
                // gemSale 20.
                if(_myplayer.diamond < gemBuy){
                    MainController.GetInstance().ShowAlertNoGem("", "Not enough gem to buy");
                    return;
                }

                string conten = "Buy items with price "+gemBuy+" gem?";
                // Everything in the callback runs only when the player confirms; _myplayer and
                // gemBuy are captured from the moment BuyItem was called.
                MainController.GetInstance().ShowPopupConfirm("", conten, "Buy", () =>
                {

                    // Firebase event
                    FirebaseAnalytics.LogEvent("blackMarket_gem");

                    // The ownership check runs after confirmation and before spending, so an owned
                    // hero costs nothing and only produces an alert.
                    if(!CheckHeroOwner(curItem)){
                        // Order matters here: spend, grant, close the popup, then save, so the
                        // saved data holds both the lower balance and the new reward.
                        _myplayer.DecreaseDiamond(gemBuy, CurrencyDestination.BlackMarket);

                        GameItemManager.GetInstance().ClaimBlackMarketItem(curItem);


                        MainController.GetInstance().popupConfirm.GetComponent<PopupController>().ClosePopup();
                        PlayerManager.GetInstance().SavePlayerData();

                        // The player UI is refreshed only when a PlayerController instance exists
                        // in the current scene.
                        if (PlayerController.Instance != null)
                        {
                            PlayerController.Instance.UpdatePlayerData();
                        }

                        SoundManager.GetInstance().PlaySound(SoundManager.OpenBox);
                    }else{
                        MainController.GetInstance().ShowAlert("", "Already own this hero");
                    }
                }, null);
            }else{// check coin
                int coinBuy = curItem.coins - curItem.coinSale;
                if(_myplayer.money < coinBuy){
                    MainController.GetInstance().ShowAlertNoCoins("", "Not enough coin to buy");
                    return;
                }

                string conten = "Buy items with price "+coinBuy+" coins?";
                MainController.GetInstance().ShowPopupConfirm("", conten, "Buy", () =>
                {
                    // Firebase event
                    FirebaseAnalytics.LogEvent("blackMarket_coins");

                    // A hero already owned is refused before any coins are spent, as with gems.
                    if(CheckHeroOwner(curItem)){
                        MainController.GetInstance().ShowAlert("", "Already own this hero");
                        return;
                    }
                    // Coins are spent only after the ownership check has passed, and the steps
                    // then follow the same order as the gem path.
                    _myplayer.DecreaseMoney(coinBuy, CurrencyDestination.BlackMarket);

                    GameItemManager.GetInstance().ClaimBlackMarketItem(curItem);

                    MainController.GetInstance().popupConfirm.GetComponent<PopupController>().ClosePopup();
                    PlayerManager.GetInstance().SavePlayerData();

                    if (PlayerController.Instance != null)
                    {
                        PlayerController.Instance.UpdatePlayerData();
                    }

                    SoundManager.GetInstance().PlaySound(SoundManager.OpenBox);
                }, null);
            }
        }

        /// <summary>
        /// Returns true only for hero rewards the player already holds: main heroes are looked up
        /// through PlayerManager, and ally heroes by key in the saved ally-hero dictionary. Every
        /// other reward type returns false and may be bought again.
        /// </summary>
        private bool CheckHeroOwner(BlackMarketItemModel _item){
            BonusItems _bonus = _item.items;
            if(_bonus.bonusItemTypes == BonusItems.BonusItemType.MainHero){
                if(PlayerManager.GetInstance().GetMainHeroWithID(_bonus.itemID) != null){
                    return true;
                }
            }else if(_bonus.bonusItemTypes == BonusItems.BonusItemType.AllyHero){
                if(GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(_bonus.itemID)){
                    return true;
                }
            }

            return false;
        }

    }
}
