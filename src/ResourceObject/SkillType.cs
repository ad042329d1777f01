namespace solrezo.ResourceObject
{
    /// <summary>
    /// What a skill does when it is used.
    /// </summary>
    public enum SkillType
    {
        Damage = 0,
        Buff = 1,
        Heal = 2
    }
}
