/*
 * Sells stamina, raid tickets and coin packs for gems. Start pushes each amount and price pair
 * into its ExchangeItemUI. A purchase checks the gem balance and asks for confirmation. Only the
 * confirm callback adds the goods, deducts gems, closes the popup, saves, refreshes the player
 * controller and shows the gain popup. Amounts and prices are public fields, so each instance can
 * set them in the inspector.
 */
using DaftAppleGames.Darktonic.Core;
using solrezo.Items;

using UnityEngine;
using solrezo.DataManager;
using solrezo.BaseController;

namespace solrezo.UI {
    public class ExchangeGame : MonoBehaviour {

        #region member
        [SerializeField]
        ExchangeItemUI staminaUI;
        [SerializeField]
        ExchangeItemUI raidTicketUI;
        [SerializeField]
        ExchangeItemUI[] coinsUI;
        #endregion

        public int stamina = 100;
        public int staminaGem = 50;
        public int raidTicket = 10;
        public int raidTicketGem = 30;
        /// <summary>
        /// coins and coinsGems are parallel arrays: entry i sells coins[i] coins for coinsGems[i]
        /// gems. For example, index 1 gives 20000 coins for 100 gems.
        /// </summary>
        public long[] coins = new long[] { 2000, 20000, 200000 };
        public long[] coinsGems = new long[] { 10, 100, 1000 };

        private void Start()
        {
            staminaUI.SetExchangeData(stamina, staminaGem);
            raidTicketUI.SetExchangeData(raidTicket, raidTicketGem);
            // Loops over the price array and skips entries with no matching UI slot, so extra
            // prices are not shown.
            for (int i = 0; i < coinsGems.Length; i++)
            {
                if (i < coinsUI.Length)
                {
                    coinsUI[i].SetExchangeData(coins[i], coinsGems[i]);
                }
            }
        }

	
		public void ExchangeStamina()
		{
			PlayerDataModel _myplayer = GameDataManager.GetInstance().playerData._playerdata;
			// The balance is checked before the confirmation popup opens. The player's data is not
			// changed until they confirm; the null cancel action leaves it as is.
			if (_myplayer.diamond < staminaGem)
			{
				MainController.GetInstance().ShowAlertNoGem("","Not enough gem to buy");
				return;
			}

			string _strBuyItem = "Buy "+stamina+" stamina with price "+staminaGem +" gem?";
			MainController.GetInstance().ShowPopupConfirm("",_strBuyItem,"Buy",()=>{
					_myplayer.stamina += stamina;
					_myplayer.DecreaseDiamond(staminaGem,Solrezo.DK.UI.CurrencyDestination.Others);
					MainController.GetInstance().popupConfirm.GetComponent<PopupController>().ClosePopup();

					PlayerManager.GetInstance().SavePlayerData();

					if (SingletonClass<PlayerController>.Instance != null)
					{
						SingletonClass<PlayerController>.Instance.UpdatePlayerData();
					}
					SoundManager.GetInstance().PlaySound(SoundManager.OpenBox, 1);
					MainController.GetInstance().ShowPopupAddMoney(0,0,stamina,0);
				},null);
		}

		public void ExchangeRaidTicket()
		{
			
			PlayerDataModel _myplayer = GameDataManager.GetInstance().playerData._playerdata;
			if (_myplayer.diamond < raidTicketGem)
			{
				MainController.GetInstance().ShowAlertNoGem("","Not enough gem to buy");
				return;
			}

			string _strBuyItem = "Buy "+raidTicket+" raid ticket with price "+raidTicketGem +" gem?";
			MainController.GetInstance().ShowPopupConfirm("",_strBuyItem,"Buy",()=>{
					_myplayer.raidTicket += raidTicket;
					_myplayer.DecreaseDiamond(raidTicketGem,Solrezo.DK.UI.CurrencyDestination.Others);
					MainController.GetInstance().popupConfirm.GetComponent<PopupController>().ClosePopup();

					PlayerManager.GetInstance().SavePlayerData();

					if (SingletonClass<PlayerController>.Instance != null)
					{
						SingletonClass<PlayerController>.Instance.UpdatePlayerData();
					}
					SoundManager.GetInstance().PlaySound(SoundManager.OpenBox, 1);
					MainController.GetInstance().ShowPopupAddMoney(0,0,0,raidTicket);
				},null);
		}


		public void ExchangeCoins(int index)
		{
			PlayerDataModel _myplayer = GameDataManager.GetInstance().playerData._playerdata;
			if (index == -1)
			{
					_myplayer.IncreaseDiamond(20000,Solrezo.DK.UI.CurrencyDestination.Others);
					_myplayer.IncreaseMoney(20000,Solrezo.DK.UI.CurrencyDestination.Others);
					_myplayer.stamina += 20000;
					MainController.GetInstance().ShowPopupAddMoney(20000,20000,20000,0);
					PlayerManager.GetInstance().SavePlayerData();

					if (SingletonClass<PlayerController>.Instance != null)
					{
						SingletonClass<PlayerController>.Instance.UpdatePlayerData();
					}
			}
			else
			{
				// index must be a valid position in both coins and coinsGems.
				long _coins = coins[index];
				long _coinsGems = coinsGems[index];
				if (_myplayer.diamond < _coinsGems)
				{
					MainController.GetInstance().ShowAlertNoGem("","Not enough gem to buy");
					return;
				}

				string _strBuyItem = "Buy "+_coins+" coins with price "+_coinsGems +" gem?";
				MainController.GetInstance().ShowPopupConfirm("",_strBuyItem,"Buy",()=>{
						// The long amount and price are cast to int for the money field and the
						// gem deduction.
						_myplayer.money += (int)_coins;
						_myplayer.DecreaseDiamond((int)_coinsGems,Solrezo.DK.UI.CurrencyDestination.Others);
						MainController.GetInstance().popupConfirm.GetComponent<PopupController>().ClosePopup();

						PlayerManager.GetInstance().SavePlayerData();

						if (SingletonClass<PlayerController>.Instance != null)
						{
							SingletonClass<PlayerController>.Instance.UpdatePlayerData();
						}
						SoundManager.GetInstance().PlaySound(SoundManager.OpenBox, 1);
						MainController.GetInstance().ShowPopupAddMoney(_coins,0,0,0);
					},null);
			}
		}
		
		
		
    }
}
