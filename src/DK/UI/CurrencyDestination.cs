namespace Solrezo.DK.UI
{
    /// <summary>
    /// Where coins or gems came from or went to, for the currency analytics.
    /// </summary>
    public enum CurrencyDestination
    {
        Ingame = 0,
        Others = 1,
        BlackMarket = 2,
        Castle = 3,
        IAP = 4,
        Lootbox = 5,
        Raid = 6,
        SellItem = 7,
        UpgradingHero = 8
    }
}
