namespace solrezo
{
    /// <summary>
    /// State of a hero in battle; TiedUp means stunned and unable to attack.
    /// </summary>
    public enum MainHeroStatus
    {
        Normal = 0,
        TiedUp = 1
    }
}
