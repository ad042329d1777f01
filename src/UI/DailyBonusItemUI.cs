/*
 * Draws one day cell of a daily login reward calendar and claims that day's reward.
 * SetDailyBonusItem compares the cell's day with the player's loginDay. Earlier days show as
 * collected, and today shows as collectable when the DailyGiftLogin pref is 1. It also picks
 * rarity border and background sprites from the reward's item, hero or recipe data.
 * CollectDailyGift grants the reward, advances loginDay with a wrap after day 30, clears the pref,
 * saves, and asks DailyGiftController to animate the reward unless it is a loot box.
 */
using solrezo.model;
using solrezo.Items;

using DaftAppleGames.Darktonic.Core;
using solrezo.Character;
using UnityEngine;
using UnityEngine.UI;
using solrezo.DataManager;
using solrezo.BaseController;
using solrezo.BaseController.Helper;

namespace solrezo.UI {
	public class DailyBonusItemUI : MonoBehaviour {
		[SerializeField]
		Text lblDay;
		[SerializeField]
		Text lblNumbItem;
		[SerializeField]
		Image imgItem;
		[SerializeField]
		Image imgBoder;
		private BonusItems _itemBonusItem;

		#region special effect
		[SerializeField]
		Image _imgBG;
		#endregion
		[SerializeField]
		GameObject canCollectObj;
		[SerializeField]
		GameObject hasCollectObj;

		bool todayGift;
		BonusItems _items;
		public void SetDailyBonusItem(BonusItems items,int day)
		{
			_items = items;
			PlayerDataModel mydata = GameDataManager.GetInstance().playerData._playerdata;
			// Today's gift can be claimed only when the pref flag is 1 and this cell is the
			// player's current loginDay. For example, loginDay 3 with the flag set makes day 3
			// collectable.
			todayGift = PlayerPrefs.GetInt("DailyGiftLogin")==1 && mydata.loginDay == day;
			lblNumbItem.text = _items.numbItems.ToString();
			if (mydata.loginDay > day)
			{
				hasCollectObj.SetActive(true);
				canCollectObj.SetActive(false);
			}
			else if (mydata.loginDay == day)
			{
				hasCollectObj.SetActive(false);
				canCollectObj.SetActive(todayGift);
			}
			else
			{
				hasCollectObj.SetActive(false);
				canCollectObj.SetActive(false);
			}
			lblDay.text = "Day "+day;

			_itemBonusItem = _items;
			// Stays Common for any bonus type not listed in the switch; Coins and Gem are shown as
			// Rare.
			GameItemsType _type = GameItemsType.Common;
			imgItem.sprite = GamePrefabsManager.GetInstance().GetBonusItemSprite(_items);
			switch (_itemBonusItem.bonusItemTypes)
			{
				case BonusItems.BonusItemType.ItemWeapon:
				case BonusItems.BonusItemType.ItemArmor:
				case BonusItems.BonusItemType.ItemArtifact:
				case BonusItems.BonusItemType.Material:
				_type =GameDataManager.GetInstance().GetItemWithId(_itemBonusItem.itemID).gameItemType;
					break;
				case BonusItems.BonusItemType.MainHero:
				_type =GameDataManager.GetInstance().GetMainHeroWithId(_itemBonusItem.itemID).gameItemType;
				break;

				case BonusItems.BonusItemType.AllyHero:
				_type =GameDataManager.GetInstance().GetAlliesHeroWithID(_itemBonusItem.itemID).gameItemType;
				break;

				case BonusItems.BonusItemType.Recipe:
				_type = CraftManager.GetInstance().GetCraftModelByID(_itemBonusItem.itemID).gameItemType;
				break;
				case BonusItems.BonusItemType.Coins:
				case BonusItems.BonusItemType.Gem:
				_type = GameItemsType.Rare;
				break;
			}
			if (imgBoder!=null)
			{
				// The rarity enum value is used directly as an index into the sprite list.
				imgBoder.sprite = GamePrefabsManager.GetInstance().GetListImgRareBoder()[(int)_type];
				imgBoder.color = Color.white;
			}

			if (_imgBG != null)
			{
				_imgBG.sprite = GamePrefabsManager.GetInstance().GetListImgRareBg()[(int)_type];
			}
		}

		public void CollectDailyGift()
		{
			if (todayGift)
			{
				Firebase.Analytics.FirebaseAnalytics.LogEvent ("dailybonus_"+GameDataManager.GetInstance().playerData._playerdata.loginDay);
				todayGift = false;
				PlayerDataModel mydata = GameDataManager.GetInstance().playerData._playerdata;

				// Day 30 rolls over to day 1, so the calendar repeats every 30 days.
				mydata.loginDay += 1;
				mydata.lastTimePlay = PlayerManager.GetInstance().GetCurrentDate();
				if (mydata.loginDay > 30)
				{
					mydata.loginDay = 1;
				}
				GameItemManager.GetInstance().ClaimBonusItem(_items,true);
				PlayerManager.GetInstance().SavePlayerData();
				hasCollectObj.SetActive(true);
				canCollectObj.SetActive(false);
				// Clearing and saving the flag at once keeps the gift from being claimed again,
				// both in this session and after a restart.
				PlayerPrefs.SetInt("DailyGiftLogin",0);
				PlayerPrefs.Save();
				// Loot boxes skip the fly-to-box animation here.
				if (_items.bonusItemTypes != BonusItems.BonusItemType.LootBox && SingletonClass<DailyGiftController>.Instance!=null)
				{
				SingletonClass<DailyGiftController>.Instance.ShowBonusItem(this._items,gameObject);
				}
				SoundManager.GetInstance().PlaySound(SoundManager.OpenBox, 1);

			}
		}



	}
}
