namespace solrezo.Items
{
    /// <summary>
    /// Kind of an item; it picks the equipment slot or the material stack.
    /// </summary>
    public enum ItemType
    {
        Weapon = 0,
        Armor = 1,
        Artifact = 2,
        Material = 3
    }
}
