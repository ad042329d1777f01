/*
 * Applies the rarity background and border sprites for a GameItemsType, using the enum value as
 * the index into GamePrefabsManager's sprite lists. Either image may be left unassigned and is
 * then skipped.
 */
using solrezo.Items;

using DaftAppleGames.Darktonic.Core;
using UnityEngine;
using UnityEngine.UI;
using solrezo.DataManager;
using solrezo.BaseController;
using solrezo.DataManager.BackendUtil;

namespace solrezo.UI {
	public class GameItemTypeUI : MonoBehaviour {
		#region member
		[SerializeField]
		Image imgCenter;
		[SerializeField]
		Image imgBoder;
		#endregion

		public void SetItemType (GameItemsType gameItemType)
		{
			if (imgCenter!=null)
			{
				imgCenter.sprite = GamePrefabsManager.GetInstance().GetListImgRareBg()[(int)gameItemType];
				imgCenter.color = Color.white;
			}
			if (imgBoder!=null)
			{
				imgBoder.sprite = GamePrefabsManager.GetInstance().GetListImgRareBoder()[(int)gameItemType];
				imgBoder.color = Color.white;
			}
		}
	}
}
