using solrezo.model;

namespace solrezo.DataManager
{
    /// <summary>
    /// Saved quest progress: a running count for one objective kind and target, kept apart for the
    /// daily quests, whose count starts over each day.
    /// </summary>
    public class PlayerQuestData
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public QuestType questType { get; set; }
        public int target { get; set; }
        public int value { get; set; }
        public bool daily { get; set; }
    }
}
