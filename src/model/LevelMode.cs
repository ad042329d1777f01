namespace solrezo.model
{
    /// <summary>
    /// Difficulty of a level; the value indexes mode tables and analytics names.
    /// </summary>
    public enum LevelMode
    {
        Easy = 0,
        Normal = 1,
        Hard = 2
    }
}
