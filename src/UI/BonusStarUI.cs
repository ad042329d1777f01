/*
 * Shows progress toward the next star-count bonus tier and pays out that tier's reward.
 * ReloadBonusUI reads the player's tier index (starBonus) and compares the total star count with
 * that tier's threshold, tinting the box white when it can be claimed and grey when it cannot.
 * ClaimBonus grants coins, gems and sometimes an item for the current tier, advances the index,
 * saves, and calls ReloadBonusUI again after 2.5 seconds. The canBonus flag links the two: only a
 * reload that found the threshold met lets a claim through.
 */
using System.Collections;
using System.Collections.Generic;
using solrezo.Items;

using DaftAppleGames.Darktonic.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using solrezo.DataManager;
using solrezo.BaseController;

namespace solrezo.UI {
	public class BonusStarUI : MonoBehaviour {
		
		/// <summary>
		/// Star threshold for each tier, indexed by starBonus. With 11 entries there are tiers 0 to
		/// 10, so starBonus 11 or more hides the widget. For example, starBonus 2 needs 20 stars.
		/// </summary>
		int[] numbStar = {5,10,20,30,40,50,60,70,80,90,100};
		[SerializeField]
		TMP_Text lblNumbStar;
		[SerializeField]
		Image imgLooBox;
		[SerializeField]
		Sprite[] sprLootBox;
		/// <summary>
		/// Set only by ReloadBonusUI and cleared by ClaimBonus, so a second tap before the delayed
		/// reload does nothing.
		/// </summary>
		bool canBonus;
		private void Start()
		{
			ReloadBonusUI();
		}

		void ReloadBonusUI()
		{
			PlayerDataModel mydata = GameDataManager.GetInstance().playerData._playerdata;
			// Hides the widget once the tier index has passed the last threshold, which also keeps
			// the numbStar lookups below in range. It also hides the widget while Tutorial is
			// below 9.
			if (mydata.starBonus >= numbStar.Length || mydata.Tutorial<9)
			{
				gameObject.SetActive(false);
				return;
			}
			int numbCurStar = GameStageManager.GetInstance().GetTotalStar();
			lblNumbStar.text = string.Format("{0}/{1}", numbCurStar, numbStar[mydata.starBonus]);
			int indexSprite = mydata.starBonus;
			// Uses the last sprite when there are fewer sprites than tiers. For example, with 4
			// sprites, starBonus 6 uses sprite 3.
			if (mydata.starBonus >= sprLootBox.Length)
			{
				indexSprite = sprLootBox.Length - 1;
			}
			imgLooBox.sprite = sprLootBox[indexSprite];
			if (numbCurStar >= numbStar[mydata.starBonus])
			{
				canBonus = true;
				imgLooBox.color = Color.white;
			}
			else
			{
				canBonus = false;
				imgLooBox.color = Color.grey;
			}
		}

		public void ClaimBonus()
		{
			if (!canBonus)
				return;
			PlayerDataModel mydata = GameDataManager.GetInstance().playerData._playerdata;
			int cointReward = 0;
			int gemReward = 0;
			int staminaReward = 0;
			ItemModel rewardItem = null;
			// Reward table keyed by the tier being claimed; cases 0 to 10 match the numbStar
			// entries.
			switch (mydata.starBonus)
			{
				case 0:
				cointReward = 2000;
					gemReward = 0;
					break;
				case 1:
					cointReward = 5000;
					gemReward = 10;
					break;
				case 2:
				cointReward = 10000;
					gemReward = 20;
					rewardItem = GameDataManager.GetInstance().GetItemWithId(11);
					break;
				case 3:
					cointReward = 20000;
					gemReward = 30;
					break;
				case 4:
					cointReward = 30000;
					gemReward = 40;
					rewardItem = GameDataManager.GetInstance().GetItemWithId(210);
					break;
				case 5:
					cointReward = 40000;
					gemReward = 50;
					rewardItem = GameDataManager.GetInstance().GetItemWithId(401);
					break;
				case 6:
					cointReward = 50000;
					gemReward = 60;
					break;
				case 7:
					cointReward = 60000;
					gemReward = 70;
					break;
				case 8:
					cointReward = 60000;
					gemReward = 70;
					rewardItem = GameDataManager.GetInstance().GetItemWithId(16);
					break;
				case 9:
					cointReward = 60000;
					gemReward = 70;
					rewardItem = GameDataManager.GetInstance().GetItemWithId(213);
					break;
				case 10:
					cointReward = 60000;
					gemReward = 70;
					rewardItem = GameDataManager.GetInstance().GetItemWithId(402);
					break;
			}
			if (rewardItem!=null)
			{
				rewardItem.equip = 0;
				GameDataManager.GetInstance().playerData.AddNewItems(rewardItem);
				if (ListItemTabController.instance!=null)
				{
					ListItemTabController.instance.ReloadItemList();
				}
				// The item popup waits 2.5 seconds, the same delay as the reload below, so it
				// comes after the currency popup shown further down.
				StartCoroutine(ShowPopupItemClaim(rewardItem));
			}

			// Advanced before saving so the saved data records this tier as claimed.
			mydata.starBonus++;
			GameDataManager.GetInstance().playerData._playerdata.IncreaseMoney(cointReward,Solrezo.DK.UI.CurrencyDestination.Lootbox);
			GameDataManager.GetInstance().playerData._playerdata.IncreaseDiamond(gemReward,Solrezo.DK.UI.CurrencyDestination.Lootbox);
			GameDataManager.GetInstance().playerData._playerdata.stamina += staminaReward;
			if (SingletonClass<PlayerController>.Instance != null)
			{
				SingletonClass<PlayerController>.Instance.UpdatePlayerData();
			}
			PlayerManager.GetInstance().SavePlayerData();

			MainController.GetInstance().ShowPopupAddMoney(cointReward,gemReward,staminaReward,0L);
			canBonus = false;
			// Reloads by method name after 2.5 seconds so the label and tint show the next tier.
			// Renaming ReloadBonusUI would break this call without a compile error.
			Invoke("ReloadBonusUI",2.5f);
			SoundManager.GetInstance().PlaySound(SoundManager.OpenBox, 1);
		}

		IEnumerator ShowPopupItemClaim(ItemModel curItems)
		{
			yield return new WaitForSeconds(2.5f);
			GamePopupController.GetInstance().ShowPopupCraftReward(curItems,true);
		}

	}
}
