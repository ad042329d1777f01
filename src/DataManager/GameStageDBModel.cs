namespace solrezo.DataManager
{
    /// <summary>
    /// Saved progress of one stage: the modes cleared (0/1), the best star count and today's plays.
    /// </summary>
    public class GameStageDBModel
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public int zoneID { get; set; }
        public int stageID { get; set; }
        public int easyMode { get; set; }
        public int normalMode { get; set; }
        public int hardMode { get; set; }
        public int numbStar { get; set; }
        public int dailyPlay { get; set; }
    }
}
