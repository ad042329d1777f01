/*
 * Popup for one in-app bonus pack. SetBonusPackData fills in the name, sale, store price, coin and
 * gem amounts and one slot per bonus item, growing the slot lists when needed. BuyPackBonus starts
 * the store purchase, and the reward is granted only in OnIapSuccess, which the IAP controller
 * raises for every product. That handler ignores other products, logs analytics, adds money,
 * diamonds and stamina, saves, claims the bonus items and later shows the claim popup. The handler
 * is subscribed in OnEnable, or in SetBonusPackData if that runs first, and unsubscribed in
 * OnDisable and OnDestroy.
 */
using UnityEngine;
using TMPro;
using solrezo.model;
using Firebase.Analytics;
using System.Collections.Generic;
using UnityEngine.UI;
using solrezo.DataManager;
using solrezo.BaseController;

namespace solrezo.ui
{
    public class PopupBonusPackUI : MonoBehaviour
    {
        private InAppModel bonusModel;
        [SerializeField]
        private TextMeshProUGUI lblName, lblPrice;
        [SerializeField]
        private Text lblSale;
        [SerializeField]
        private ItemBonusPackUI itemBonusCoins, itemBonusGem;
        /// <summary>
        /// Visible slots for bonus items. Entry 0 is the template copied when a pack has more items
        /// than slots.
        /// </summary>
        [SerializeField]
        private List<ItemBonusPackUI> listItemBonus = new List<ItemBonusPackUI>();
        /// <summary>
        /// Slots in the claim popup, filled and grown the same way as listItemBonus.
        /// </summary>
        [SerializeField]
        private List<ItemBonusPackUI> listItemBonusClaim = new List<ItemBonusPackUI>();
        [SerializeField]
        private GameObject popupClaim;
        /// <summary>
        /// The IAP controller singleton whose OnIapSuccess event grants this pack's rewards.
        /// </summary>
        private IAPMoneyController _kingPurchaIAP;

        void OnEnable(){
            _kingPurchaIAP = solrezo.BaseController.IAPMoneyController.Instance();
            _kingPurchaIAP.OnIapSuccess += OnIapSuccess;
        }

		void OnDisable(){
			if (_kingPurchaIAP != null)
			{
				_kingPurchaIAP.OnIapSuccess -=OnIapSuccess;
			}
		}

       private void OnDestroy()
       {
          _kingPurchaIAP.OnIapSuccess -=OnIapSuccess;
       }

       void OnIapSuccess(Tariff tariff){
            // The event fires for every purchase, so only the product matching this pack's store
            // name is handled; this also keeps two open pack popups from both granting rewards.
            if(tariff.getProducId() != bonusModel.storePackName)
            return;

            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            // Sends the purchase to AppsFlyer with the price string and product data.
            eventValues.Add("af_revenue", tariff.realPrice);
            eventValues.Add("af_content_type", bonusModel.description);
            eventValues.Add("af_content_id", tariff.getProducId());
            eventValues.Add("af_currency", tariff.realPrice);
            AppsFlyer.trackRichEvent("af_purchase", eventValues);

            FirebaseAnalytics.LogEvent("BuyIAP_Pack_"+tariff.getProducId());
            // The PurchasePlayer preference marks a device that has already bought something, so
            // the first_inapp event is logged only for the first purchase.
            if (PlayerPrefs.GetInt("PurchasePlayer", 0) ==0)
            {
                  FirebaseAnalytics.LogEvent("first_inapp_"+tariff.getProducId());
            }
            PlayerPrefs.SetInt("PurchasePlayer", 1);
            PlayerPrefs.Save();

            // The tariff, not bonusModel, decides how much money, diamonds and stamina are added.
            GameDataManager.GetInstance().playerData._playerdata.IncreaseMoney(tariff.getGameMoney(), Solrezo.DK.UI.CurrencyDestination.IAP);
            GameDataManager.GetInstance().playerData._playerdata.IncreaseDiamond(tariff.getDiamond(), Solrezo.DK.UI.CurrencyDestination.IAP);
            GameDataManager.GetInstance().playerData._playerdata.stamina += tariff.getstamina();
            if(PlayerController.Instance != null) {
                PlayerController.Instance.UpdatePlayerData();
            }

            // Saves after all currency changes so they are stored together.
            PlayerManager.GetInstance().SavePlayerData();

            MainController.GetInstance().ShowPopupAddMoney(tariff.getGameMoney(), tariff.getDiamond(), tariff.getstamina(), 0);
            for(int i =0; i< bonusModel.listBonusItems.Count; i++){
                // Each bonus item is claimed with false as the second argument to ClaimBonusItem.
                GameItemManager.GetInstance().ClaimBonusItem(bonusModel.listBonusItems[i], false);
            }
            if(bonusModel.listBonusItems.Count >0){
                // Invoke calls the method by its name string, so renaming ShowPopupClaim breaks
                // the delayed claim popup without a compile error. The 2.4 s delay lets the
                // add-money popup appear first.
                Invoke("ShowPopupClaim",2.4f);
            }

            // Packs with IDs from 20 to 29 set the BuyStarterPack preference.
            if(bonusModel.packID < 30 && bonusModel.packID >= 20)
            {
                PlayerPrefs.SetInt("BuyStarterPack", 1);
                PlayerPrefs.Save();
            }
        }

        void ShowPopupClaim(){
            popupClaim.SetActive(true);
        }

        /// <summary>
        /// Can run before OnEnable, so it subscribes to the IAP event itself if no controller
        /// reference is held yet.
        /// </summary>
        public void SetBonusPackData(InAppModel _bonusModel){
            bonusModel = _bonusModel;

            lblName.text = bonusModel.packName;
            if(lblSale != null){
                lblSale.text = _bonusModel.salePecent.ToString()+"%";
            }

            if(_kingPurchaIAP == null){
                _kingPurchaIAP = solrezo.BaseController.IAPMoneyController.Instance();
                _kingPurchaIAP.OnIapSuccess += OnIapSuccess;
            }

            // Scans every store package and uses the one whose product ID matches. The localized
            // price string is preferred; without it the base price is formatted, so 4.99 shows
            // "$4.99" and 5 shows "$5".
            for (int i = 0; i < _kingPurchaIAP.AllPackageIAP.Count; i++)
		    {
                Tariff itemIAP = _kingPurchaIAP.AllPackageIAP[i];
			    if(itemIAP.getProducId() == bonusModel.storePackName)
                {
                    if(itemIAP.realPrice.Length > 0){
                        lblPrice.text = itemIAP.realPrice;
                    }else{
                        lblPrice.text = "$"+itemIAP.getMoney().ToString("0.##");
                    }
                }
            }

            if(bonusModel != null){
                itemBonusCoins.gameObject.SetActive(bonusModel.coins > 0);
                itemBonusCoins.SetBonusCoins(bonusModel.coins);

                itemBonusGem.gameObject.SetActive(bonusModel.gem > 0);
                itemBonusGem.SetBonusCoins(bonusModel.gem);
            }

            // Fills one slot per bonus item and clones entry 0 of a list when the list runs out,
            // so each list needs at least one template slot. For example, 5 items and 3 slots add
            // 2 clones.
            for (int i = 0; i < bonusModel.listBonusItems.Count; i++)
            {
                if(i < listItemBonus.Count){
                    listItemBonus[i].gameObject.SetActive(true);
                    listItemBonus[i].SetItemBonus(bonusModel.listBonusItems[i]);
                }else{
                    
                    GameObject item_Bonus = Instantiate(listItemBonus[0].gameObject);
                    item_Bonus.transform.SetParent(listItemBonus[0].transform.parent);
                    // SetParent keeps the world scale by default, so the clone's local scale is
                    // reset to 1 to match its siblings.
                    item_Bonus.transform.localScale = new Vector3(1,1,1);
                    listItemBonus.Add(item_Bonus.GetComponent<ItemBonusPackUI>());
                    listItemBonus[i].SetItemBonus(bonusModel.listBonusItems[i]);

                }

                if(i < listItemBonusClaim.Count){
                    listItemBonusClaim[i].gameObject.SetActive(true);
                    listItemBonusClaim[i].SetItemBonus(bonusModel.listBonusItems[i]);
                }else{
                    
                    GameObject item_Bonus = Instantiate(listItemBonusClaim[0].gameObject);
                    item_Bonus.transform.SetParent(listItemBonusClaim[0].transform.parent);
                    item_Bonus.transform.localScale = new Vector3(1,1,1);
                    listItemBonusClaim.Add(item_Bonus.GetComponent<ItemBonusPackUI>());
                    listItemBonusClaim[i].SetItemBonus(bonusModel.listBonusItems[i]);

                }
            }

            // Hides slots left over from a larger earlier pack: after 5 slots, a pack with 2 items
            // hides slots 2 to 4.
            for (int i = bonusModel.listBonusItems.Count; i < listItemBonus.Count; i++)
            {
                listItemBonus[i].gameObject.SetActive(false);
            }

            for (int i = bonusModel.listBonusItems.Count; i < listItemBonusClaim.Count; i++)
            {
                listItemBonusClaim[i].gameObject.SetActive(false);
            }

        }

        public void BuyPackBonus(){
            if(bonusModel != null){
                _kingPurchaIAP.BuyConsumable(bonusModel.storePackName);
            }
        }


    }
}
