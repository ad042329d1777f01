/*
 * Shows one loot box offer: its name, a box sprite chosen by treasure type, and its price in gems
 * or coins. A positive x1Gem makes the box gem-priced; otherwise the coin price is shown. When the
 * x10 objects are assigned, the single and ten-pack prices go into separate labels. Without them,
 * one label gets the price with an inline TextMeshPro sprite tag for the currency icon. The info
 * and buy handlers both open the info popup for the stored model.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Events;
using solrezo.model;
using solrezo.Character;
using solrezo.enemy;
using solrezo.Items;
using solrezo.Gems;
using solrezo.DataManager;
using solrezo.BaseController;
using solrezo.BaseController.Helper;
using solrezo.DataManager.BackendUtil;

namespace solrezo.UI {
    public class LootBoxItemUI : MonoBehaviour {
       
		[SerializeField]
		private TextMeshProUGUI lblName;
		[SerializeField]
		private GameObject gemObj;
        [SerializeField]
		private TMP_Text _txtGemCost;
		[SerializeField]
		private GameObject CoinsObj;
		[SerializeField]
		private TMP_Text _txtCoinCost;
		[SerializeField]
		private Image imgLootBox;
        [SerializeField]
		private GameObject gemX10Obj;
		[SerializeField]
		private GameObject coinX10Obj;
		[SerializeField]
		private TMP_Text _txtGemCostx10;
		[SerializeField]
		private TMP_Text _txtCoinCostx10;
		private	TreaSureModel treasureModel;

        public TreaSureModel GetCurrentTreasureModel(){
			return treasureModel;
		}

		public void SetLootBoxData(TreaSureModel _lootBox)
		{
			this.treasureModel = _lootBox;
			// A null model leaves every label and sprite as it was.
			if (this.treasureModel!=null)
			{
				if (this.lblName !=null)
				{
					this.lblName.text = this.treasureModel.name;
				}

				imgLootBox.sprite = GamePrefabsManager.GetInstance().GetlistImgLootBoxes()[(int)treasureModel.treasureType];

				if (this.treasureModel.x1Gem > 0)
				{
					this.gemObj.SetActive(true);
					this.CoinsObj.SetActive(false);
					// Only gemX10Obj is checked, so coinX10Obj and both x10 labels must be
					// assigned whenever it is.
					if (gemX10Obj != null)
					{
						gemX10Obj.SetActive(true);
						coinX10Obj.SetActive(false);
						_txtGemCostx10.text = MPHelper.FormatGameMoney(treasureModel.x10Gem);
						_txtGemCost.text = string.Format("{0}", MPHelper.FormatGameMoney(this.treasureModel.x1Gem));
					}
					else
					{
						// The sprite tag draws the gem icon inline before the price.
						_txtGemCost.text = string.Format("{0} {1}", "<sprite=\"icon_gem\" index=0>", MPHelper.FormatGameMoney(this.treasureModel.x1Gem));
					}
				}
				else
				{
					this.gemObj.SetActive(false);
					this.CoinsObj.SetActive(true);
					Debug.Log(this.gameObject.name);
					if (gemX10Obj != null)
					{
						gemX10Obj.SetActive(false);
						coinX10Obj.SetActive(true);
						_txtCoinCost.text = string.Format("{0}", MPHelper.FormatGameMoney(this.treasureModel.x1Coin));
						_txtCoinCostx10.text =MPHelper.FormatGameMoney(treasureModel.x10Coin);
					}
					else
					{
						_txtCoinCost.text = string.Format("{0} {1}", "<sprite=\"icon_gold\" index=0>", MPHelper.FormatGameMoney(this.treasureModel.x1Coin));
					}
				}
            }	            
		}

		public void LootBoxInfo(){
            if(GamePopupController.GetInstance()!=null){
				GamePopupController.GetInstance().ShowPopupLootBoxInfo(treasureModel);
            }
		}

        public void BuyLootBoxes(){
            if(GamePopupController.GetInstance()!=null){

				GamePopupController.GetInstance().ShowPopupLootBoxInfo(treasureModel);
            }
		}

		public TreaSureModel GetTreasureInfo(){
			return treasureModel;
		}
    }

}
