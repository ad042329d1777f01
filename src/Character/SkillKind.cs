namespace solrezo.Character
{
    /// <summary>
    /// Whether a skill is cast by the player or always on.
    /// </summary>
    public enum SkillKind
    {
        Active = 0,
        Passive = 1
    }
}
