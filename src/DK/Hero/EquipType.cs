namespace Solrezo.DK.Hero
{
    /// <summary>
    /// Kind of equipment shown on a hero figure.
    /// </summary>
    public enum EquipType
    {
        Sword = 0,
    }
}
