/*
 * Builds the daily gift calendar from the saved DailyGift JSON and handles the claim button. Start
 * loads the list, using an empty model when nothing is loaded. It fills one DailyBonusItemUI child
 * per entry with days numbered from 1, and enables the claim button from the DailyGiftLogin pref.
 * ClaimAction forwards to the child for the current loginDay, and that child calls ShowBonusItem
 * back to play the reward animation.
 */
using System;
using solrezo.model;


using DaftAppleGames.Darktonic.Core;
using UnityEngine;
using UnityEngine.UI;
using solrezo.DataManager;
using solrezo.BaseController;
using DG.Tweening;

namespace solrezo.UI 
{
	public class DailyGiftController : MonoBehaviour {


		#region member
		[SerializeField]
		GameObject listItemUIObj;
		[SerializeField]
		GameObject bonusItemObj;
		[SerializeField]
		Button btnClaim;
		[SerializeField]
		GameObject boxPos;
		ListDailyGiftModel listDailyGiftSave;
		#endregion
		private void Start()
		{

			FullSerializer.fsSerializer _serializer = new FullSerializer.fsSerializer();
			listDailyGiftSave = FileUtils.LoadJsonFile<ListDailyGiftModel>(_serializer, "DailyGift");
			if (listDailyGiftSave == null)
			{
				listDailyGiftSave = new ListDailyGiftModel();
			}
			LoadListItem();
			if (btnClaim != null)
			{
				btnClaim.interactable = PlayerPrefs.GetInt("DailyGiftLogin")==1;
			}

		}

		void LoadListItem()
		{
			for (int i = 0; i < listItemUIObj.transform.childCount; i++)
			{
				var item = listItemUIObj.transform.GetChild(i).gameObject;
				// Children beyond the number of saved entries are hidden.
				if (i < listDailyGiftSave.listDailyBonusModel.Count)
				{
					item.SetActive(true);
					item.GetComponent<DailyBonusItemUI>().SetDailyBonusItem(listDailyGiftSave.listDailyBonusModel[i].bonusItem,i+1);
				}
				else
				{
					item.SetActive(false);
				}
			}
		}

		public void ShowBonusItem(BonusItems _item, GameObject itemObj)
		{
			bonusItemObj.gameObject.SetActive(true);
			bonusItemObj.transform.localScale = new Vector3(1, 1, 1);
			bonusItemObj.transform.position = itemObj.transform.position;
			bonusItemObj.GetComponent<DailyBonusItemUI>().SetDailyBonusItem(_item, 0);
			LeanTween.scale(bonusItemObj, new Vector3(2, 2, 2), 0.5f);
			// Grows the copy to twice its size while moving it to the world origin over 0.5 s,
			// then waits 1 s. It then shrinks the copy to zero while flying it to boxPos over 0.4
			// s, and closes the popup when that finishes.
			LeanTween.move(bonusItemObj,new Vector3(0,0,0),0.5f).setOnComplete(() => {
				LeanTween.scale(bonusItemObj,new Vector3(0,0,0),0.4f).setDelay(1.0f);
				LeanTween.move(bonusItemObj,boxPos.transform.position,0.4f).setDelay(1.0f).setOnComplete(()=>{
					GamePopupController.GetInstance().ClosePopup();
				});
			});
	
		}

		public void ClaimAction()
		{
			PlayerDataModel mydata = GameDataManager.GetInstance().playerData._playerdata;
			bool todayGift = PlayerPrefs.GetInt("DailyGiftLogin")==1;
			// The child index is loginDay minus 1, matching the day numbering in LoadListItem, so
			// loginDay must be at least 1 and no larger than the child count.
			listItemUIObj.transform.GetChild(mydata.loginDay-1).gameObject.GetComponent<DailyBonusItemUI>().CollectDailyGift();
			if (btnClaim!=null)
			{
				btnClaim.interactable = false;
			}
		}
	}
}
