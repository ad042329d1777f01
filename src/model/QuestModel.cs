/*
 * Defines quest data: a QuestModel holds a name, description, sequence type and a list of
 * QuestTypeModel steps, each with a QuestType, two request values, a target id and reward items,
 * and ListQuestModel groups quests with a Version number. The nested enums list the targets and
 * actions a quest step can refer to.
 */
using System.Collections.Generic;
using System.Linq;

namespace solrezo.model
{
    [System.Serializable]
    public class QuestTypeModel
    {
        public int Id;
        public QuestType questType;
        public int RequestValue1, RequestValue2, TargetID;
        public List<QuestBonusItem> RewardItems = new List<QuestBonusItem>();
    }

    [UnityEngine.SelectionBase]
    public class QuestModel
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public List<QuestTypeModel> listQuestType = new List<QuestTypeModel>();

        public enum GatherQuestTarget
        {
            Heroes = 0,
            Allies = 1,
            Stars = 2
        }
        public enum UpgradeQuestTarget
        {
            Heroes = 0,
            Allies = 1,
            Items = 2,
            Castle = 3,
            Skill = 4
        }

        public enum DevEvolveQuestTarget
        {
            Heroes = 0,
            Allies = 1
        }

        public enum ShopQuestAction
        {
            Buy = 0,
            Sell = 1
        }

        public enum ShopQuestTarget
        {
            Something = 0,
            Coin = 1,
            Gem = 2
        }

        public enum UsingQuestTarget
        {
            Coin = 0,
            Gem = 1
        }

        public QuestSequenceType SequenceType;

        /// <summary>
        /// Returns one more than the largest step Id, or 1 when the list is null or empty; for step
        /// ids 1, 4 and 2 it returns 5, so ids freed in the middle are not reused.
        /// </summary>
        public int GetUniqueQuestTypeID()
        {
            return (listQuestType == null || listQuestType.Count == 0) ? 1 : listQuestType.Max(q => q.Id) + 1;
        }
    }

    [UnityEngine.SelectionBaseAttribute]
    public class ListQuestModel
    {
        public List<QuestModel> listQuestModel = new List<QuestModel>();
        public int Version;
    }
}
