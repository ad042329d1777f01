namespace solrezo.DataManager
{
    /// <summary>
    /// Saved row of an owned ally: its level, items and skill levels.
    /// </summary>
    public class AllyHeroesDBModel
    {
        [PrimaryKey]
        public int charID { get; set; }
        public int level { get; set; }
        public string items { get; set; }
        public string skillLevel { get; set; }
    }
}
