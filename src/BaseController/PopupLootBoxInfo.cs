using System.Collections.Generic;
using solrezo.DataManager;
using solrezo.model;
using solrezo.ui;
using Solrezo.DK.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    /// <summary>
    /// Loot box popup: shows a box and its x1/x10 prices, buys it, and opens it N times, granting
    /// and listing each rolled reward.
    /// </summary>
    public class PopupLootBoxInfo : MonoBehaviour
    {
        [SerializeField]
        private Image imgLootBox;
        [SerializeField]
        private TMP_Text lblName, lblDescription, lblPriceX1, lblPriceX10;
        [SerializeField]
        private GameObject resultObj;
        [SerializeField]
        private List<ItemBonusPackUI> listItemResult = new List<ItemBonusPackUI>();

        private TreaSureModel curLootBox;

        public void SetLootBoxData(TreaSureModel _lootBox)
        {
            curLootBox = _lootBox;
            imgLootBox.sprite = GamePrefabsManager.GetInstance().GetlistImgLootBoxes()[(int)_lootBox.treasureType];
            lblName.text = _lootBox.name;
            lblDescription.text = _lootBox.description;
            // Gem prices win whenever x1Gem is positive, as in the shop cell.
            string _currency = _lootBox.x1Gem > 0 ? " gem" : " coins";
            lblPriceX1.text = MPHelper.FormatGameMoney(_lootBox.x1Gem > 0 ? _lootBox.x1Gem : _lootBox.x1Coin) + _currency;
            lblPriceX10.text = MPHelper.FormatGameMoney(_lootBox.x1Gem > 0 ? _lootBox.x10Gem : _lootBox.x10Coin) + _currency;
            resultObj.SetActive(false);
        }

        /// <summary>
        /// Buy button (1 or 10): pays the box's price, saves, then opens it that many times.
        /// </summary>
        public void BuyLootBox(int numbOpen)
        {
            PlayerDataModel _player = GameDataManager.GetInstance().playerData._playerdata;
            if (curLootBox.x1Gem > 0)
            {
                int _price = numbOpen == 10 ? curLootBox.x10Gem : curLootBox.x1Gem * numbOpen;
                if (_player.diamond < _price)
                {
                    MainController.GetInstance().ShowAlertNoGem("", "Not enough gem to buy");
                    return;
                }
                _player.DecreaseDiamond(_price, CurrencyDestination.Lootbox);
            }
            else
            {
                int _price = numbOpen == 10 ? curLootBox.x10Coin : curLootBox.x1Coin * numbOpen;
                if (_player.money < _price)
                {
                    MainController.GetInstance().ShowAlertNoCoins("", "Not enough coin to buy");
                    return;
                }
                _player.DecreaseMoney(_price, CurrencyDestination.Lootbox);
            }
            PlayerManager.GetInstance().SavePlayerData();
            if (PlayerController.Instance != null)
            {
                PlayerController.Instance.UpdatePlayerData();
            }
            OpenLootBox(curLootBox, numbOpen);
        }

        /// <summary>
        /// Rolls the box numbOpen times by its odds and grants each reward. Result cells grow by
        /// cloning the first one.
        /// </summary>
        public void OpenLootBox(TreaSureModel _lootBox, int numbOpen)
        {
            curLootBox = _lootBox;
            resultObj.SetActive(true);
            for (int i = 0; i < numbOpen; i++)
            {
                TreasureItemModel _treasureItem = _lootBox.GetItemLootBox();
                GameItemManager.GetInstance().ClaimTreasureItem(_treasureItem);
                // Shown with the rolled count; itemID -1 is the raid-ticket result.
                BonusItems _shown = new BonusItems();
                _shown.CopyDataFromOther(_treasureItem.items);
                _shown.numbItems = _treasureItem.numb;
                if (_shown.itemID == -1)
                {
                    _shown.bonusItemTypes = BonusItems.BonusItemType.RaidTicket;
                }
                if (i >= listItemResult.Count)
                {
                    GameObject _cell = Instantiate(listItemResult[0].gameObject, listItemResult[0].transform.parent);
                    listItemResult.Add(_cell.GetComponent<ItemBonusPackUI>());
                }
                listItemResult[i].gameObject.SetActive(true);
                listItemResult[i].SetItemBonus(_shown);
            }
            for (int i = numbOpen; i < listItemResult.Count; i++)
            {
                listItemResult[i].gameObject.SetActive(false);
            }
            SoundManager.GetInstance().PlaySound(SoundManager.OpenBox, 1f);
        }
    }
}
