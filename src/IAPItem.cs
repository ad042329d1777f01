/*
 * Plain data describing one store purchase offer and what it grants.
 */
namespace solrezo
{
	public class IapItem
	{
		public string storeId;
		public int numCoins;
		public int discount;
		public bool mostPopular;
		public bool bestValue;
		public CoinIcon coinIcon;
		public int numbDiamond;
		public int numbEnergy;
	}
}
