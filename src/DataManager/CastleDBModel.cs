namespace solrezo.DataManager
{
    /// <summary>
    /// Saved row of the castle: its level and the ally charID in each of the four slots (0 = empty).
    /// </summary>
    public class CastleDBModel
    {
        [PrimaryKey]
        public int id { get; set; }
        public int level { get; set; }
        public string heroes { get; set; }
        public int leftHero1 { get; set; }
        public int rightHero1 { get; set; }
        public int leftHero2 { get; set; }
        public int rightHero2 { get; set; }
    }
}
