namespace solrezo.ResourceObject
{
    /// <summary>
    /// How an enemy moves and fights.
    /// </summary>
    public enum EnemyType
    {
        Melee = 0,
        Range = 1,
        Flying = 2,
        Boss = 3
    }
}
