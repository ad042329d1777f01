namespace solrezo
{
    /// <summary>
    /// Which coin picture a shop offer shows.
    /// </summary>
    public enum CoinIcon
    {
        Small = 0,
        Medium = 1,
        Large = 2
    }
}
