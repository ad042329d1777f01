namespace solrezo.model
{
    /// <summary>
    /// Whether a quest's objectives are done one after another or all at once.
    /// </summary>
    public enum QuestSequenceType
    {
        Sequence = 0,
        Parallel = 1
    }
}
