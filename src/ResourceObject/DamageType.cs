namespace solrezo.ResourceObject
{
    /// <summary>
    /// Kind of damage an enemy or a skill deals.
    /// </summary>
    public enum DamageType
    {
        Physical = 0,
        Magic = 1
    }
}
