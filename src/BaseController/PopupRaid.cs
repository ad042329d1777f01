using System.Collections.Generic;
using solrezo.Items;
using solrezo.model;
using TMPro;
using UnityEngine;

namespace solrezo.BaseController
{
    /// <summary>
    /// Raid result popup: shows the coins, gems, recipes and materials of a raid and grants the
    /// recipes and materials through its reward cells (the caller pays coins and gems).
    /// </summary>
    public class PopupRaid : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text lblCoin, lblGem;
        [SerializeField]
        private List<ItemEndGameRewardUI> listRewardUI = new List<ItemEndGameRewardUI>();

        /// <summary>
        /// The lists are read at once, because the caller clears them right after this call.
        /// Cells grow by cloning the first one.
        /// </summary>
        public void Show(List<BonusRecipe> _listRecipe, List<BonusMaterial> _listMaterial, int _coin, int _gem)
        {
            gameObject.SetActive(true);
            lblCoin.text = MPHelper.FormatGameMoney(_coin);
            lblGem.text = MPHelper.FormatGameMoney(_gem);
            int numbReward = _listRecipe.Count + _listMaterial.Count;
            for (int i = 0; i < numbReward; i++)
            {
                if (i >= listRewardUI.Count)
                {
                    GameObject _cell = Instantiate(listRewardUI[0].gameObject, listRewardUI[0].transform.parent);
                    listRewardUI.Add(_cell.GetComponent<ItemEndGameRewardUI>());
                }
                listRewardUI[i].gameObject.SetActive(true);
                if (i < _listRecipe.Count)
                {
                    listRewardUI[i].ClaimRecipe(_listRecipe[i]);
                }
                else
                {
                    listRewardUI[i].ClaimItem(_listMaterial[i - _listRecipe.Count]);
                }
            }
            for (int i = numbReward; i < listRewardUI.Count; i++)
            {
                listRewardUI[i].gameObject.SetActive(false);
            }
        }

        public void ClosePopup()
        {
            gameObject.SetActive(false);
        }
    }
}
