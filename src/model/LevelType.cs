namespace solrezo.model
{
    /// <summary>
    /// Kind of a level.
    /// </summary>
    public enum LevelType
    {
        Normal = 0,
        Boss = 1
    }
}
