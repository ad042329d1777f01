namespace solrezo.Character
{
    /// <summary>
    /// One evolution stage of a hero: its name, stats at level 1, gains per level, level cap, the
    /// cost to reach the stage and the cost factor of each level-up.
    /// </summary>
    public class EvolutionLevel
    {
        public string name;
        public int maxLevel;
        public int goldEvolution;
        public int gemEvolution;
        public int goldLvUp;
        public int gemLvUp;
        public float damage;
        public float atkRate;
        public float crit;
        public float critRate;
        public float blood;
        public float armor;
        public float atkRange;
        public LevelUpCharacter _levelUpModel = new LevelUpCharacter();
    }
}
