namespace solrezo.ResourceObject
{
    /// <summary>
    /// Who a skill acts on.
    /// </summary>
    public enum SkillTarget
    {
        Enemy = 0,
        Hero = 1,
        Castle = 2
    }
}
