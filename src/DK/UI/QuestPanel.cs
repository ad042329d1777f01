/*
 * Rebuilds the quest list each time the panel opens or a claim reloads it. Claim strings come from
 * the player row and progress rows from the save, read fresh each time and split by the daily
 * flag. They are turned into one cell per objective, complete quests first and daily ones after.
 * Cells are pooled: they are created only when the pool runs short, reused in order, and any left
 * over are hidden.
 */
using System.Collections.Generic;
using System.Linq;
using solrezo.DataManager;
using solrezo.model;
using UnityEngine;

namespace Solrezo.DK.UI
{
    /// <summary>
    /// Quest panel: lists every objective of the complete and daily quests with its progress;
    /// done objectives are claimed through GameItemManager and recorded so they can't be claimed
    /// twice. In a sequence quest an objective waits for the one before it to be claimed.
    /// </summary>
    public class QuestPanel : MonoBehaviour
    {
        [SerializeField]
        private Transform listQuest;
        [SerializeField]
        private GameObject questCellPrefab;

        /// <summary>
        /// Cells created so far, kept across reloads; numbCell is how many of them the current
        /// reload has filled.
        /// </summary>
        private List<QuestCellUI> listQuestCell = new List<QuestCellUI>();
        private int numbCell;

        public void Show()
        {
            gameObject.SetActive(true);
            ReloadListQuest();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void ReloadListQuest()
        {
            PlayerDataModel _player = GameDataManager.GetInstance().playerData._playerdata;
            List<PlayerQuestData> _progress = PlayerManager.GetInstance().ds._connection.Table<PlayerQuestData>().ToList();
            // The count restarts at 0 and both AddQuests calls advance it, so daily cells follow
            // the complete-quest cells in the same pool.
            numbCell = 0;
            AddQuests(false, GameDataManager.GetInstance().GetListQuestModel(), _player.Quest, _progress.Where(q => !q.daily).ToList());
            AddQuests(true, GameDataManager.GetInstance().GetListDailyQuestModel(), _player.DailyQuest, _progress.Where(q => q.daily).ToList());
            for (int i = numbCell; i < listQuestCell.Count; i++)
            {
                listQuestCell[i].gameObject.SetActive(false);
            }
        }

        private void AddQuests(bool _isDaily, ListQuestModel _listQuest, string _claims, List<PlayerQuestData> _progress)
        {
            // A null claim string becomes one empty entry, which no "questId_objectiveId" key can
            // match. With "3_1,3_2", objective 1 of quest 3 counts as claimed.
            string[] _claimed = (_claims ?? "").Split(',');
            foreach (QuestModel _quest in _listQuest.listQuestModel)
            {
                // This starts true for each quest, so the first objective of a sequence quest is
                // never held back.
                bool _prevClaimed = true;
                foreach (QuestTypeModel _questType in _quest.listQuestType)
                {
                    bool _isClaimed = _claimed.Contains(_quest.id + "_" + _questType.Id);
                    int _value = GetProgress(_questType, _progress);
                    // For example, in a sequence quest objective 2 stays locked while objective 1
                    // is unclaimed, even if objective 2's target is met; parallel quests skip this
                    // check.
                    bool _canClaim = !_isClaimed && _value >= _questType.RequestValue1
                        && (_prevClaimed || _quest.SequenceType == QuestSequenceType.Parallel);
                    if (numbCell >= listQuestCell.Count)
                    {
                        listQuestCell.Add(Instantiate(questCellPrefab, listQuest).GetComponent<QuestCellUI>());
                    }
                    listQuestCell[numbCell].gameObject.SetActive(true);
                    listQuestCell[numbCell].SetQuestData(_isDaily, _quest, _questType, _value, _isClaimed, _canClaim, this);
                    numbCell++;
                    // This value is carried to the next objective of the same quest, which is what
                    // the sequence check above reads.
                    _prevClaimed = _isClaimed;
                }
            }
        }

        /// <summary>
        /// Gather objectives count what the player holds; the others read the recorded progress
        /// of their kind; a stage objective with target 0 counts every stage.
        /// </summary>
        private int GetProgress(QuestTypeModel _questType, List<PlayerQuestData> _progress)
        {
            if (_questType.questType == QuestType.Gather)
            {
                switch ((QuestModel.GatherQuestTarget)_questType.TargetID)
                {
                    case QuestModel.GatherQuestTarget.Heroes:
                        return GameDataManager.GetInstance().playerData.listMainCharacter.listCharacters.Count;
                    case QuestModel.GatherQuestTarget.Allies:
                        return GameDataManager.GetInstance().playerData.listAllyHeroesDB.Count;
                    default:
                        return GameStageManager.GetInstance().GetTotalStar();
                }
            }
            // For example, rows for level 5 with value 2 and level 7 with value 1 give 2 for
            // target 5, and 3 for a CompleteStage objective with target 0. No matching row gives
            // 0.
            return _progress.Where(q => q.questType == _questType.questType && (q.target == _questType.TargetID || (_questType.questType == QuestType.CompleteStage && _questType.TargetID == 0))).Sum(q => q.value);
        }
    }
}
