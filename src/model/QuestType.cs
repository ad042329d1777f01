namespace solrezo.model
{
    /// <summary>
    /// Kind of a quest objective; each kind has its target enum in QuestModel.
    /// </summary>
    public enum QuestType
    {
        Gather = 0,
        Upgrade = 1,
        DevEvolve = 2,
        Shop = 3,
        Using = 4,
        CompleteStage = 5
    }
}
