namespace solrezo
{
    /// <summary>
    /// Rarity of a game item, hero or recipe; the value indexes the rarity sprite and colour tables.
    /// </summary>
    public enum GameItemsType
    {
        Common = 0,
        Rare = 1,
        Epic = 2,
        Legendary = 3
    }
}
