namespace solrezo.Character
{
    /// <summary>
    /// Class of a hero; its name is also the key of the class badge sprite.
    /// </summary>
    public enum CharacterType
    {
        Archer = 0,
        Knight = 1,
        Magic = 2
    }
}
