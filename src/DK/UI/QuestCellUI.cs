/*
 * Fills one reused quest row from the data QuestPanel passes in, and on a click asks
 * GameItemManager for the objective's reward, passing the panel's reload as the callback.
 * SetQuestData must run before any click, because ClaimQuest reads the quest, objective, daily
 * flag and panel that it stores.
 */
using solrezo.DataManager;
using solrezo.model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Solrezo.DK.UI
{
    /// <summary>
    /// One quest objective in the quest panel: name, progress against its target, rewards, and a
    /// claim button that works only once the objective is done and not yet claimed.
    /// </summary>
    public class QuestCellUI : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text lblName, lblProgress, lblReward;
        [SerializeField]
        private Button btnClaim;
        [SerializeField]
        private GameObject claimedObj;

        private bool isDaily;
        private bool canClaim;
        private QuestModel curQuest;
        private QuestTypeModel curQuestType;
        private QuestPanel questPanel;

        public void SetQuestData(bool _isDaily, QuestModel _quest, QuestTypeModel _questType, int _progress, bool _claimed, bool _canClaim, QuestPanel _questPanel)
        {
            isDaily = _isDaily;
            curQuest = _quest;
            curQuestType = _questType;
            canClaim = _canClaim;
            questPanel = _questPanel;
            lblName.text = (_isDaily ? "Daily: " : "") + _quest.name;
            // Progress is capped at the target, so 12 against a target of 10 shows "10/10".
            lblProgress.text = Mathf.Min(_progress, _questType.RequestValue1) + "/" + _questType.RequestValue1;
            // The label is cleared and then built by appending, so each reward adds "name xN "
            // with a trailing space.
            lblReward.text = "";
            foreach (QuestBonusItem _reward in _questType.RewardItems)
            {
                lblReward.text += _reward.items.itemName + " x" + _reward.numb + " ";
            }
            claimedObj.SetActive(_claimed);
            btnClaim.interactable = _canClaim;
            // Cells are reused on every reload, so without this each reload would add another copy
            // of the listener.
            btnClaim.onClick.RemoveAllListeners();
            btnClaim.onClick.AddListener(ClaimQuest);
        }

        public void ClaimQuest()
        {
            if (!canClaim)
            {
                return;
            }
            // This flag is cleared before the request, so a second click on the same cell does
            // nothing until the panel sets the data again.
            canClaim = false;
            GameItemManager.GetInstance().ClaimQuestReward(isDaily, curQuestType, curQuest.id, questPanel.ReloadListQuest);
        }
    }
}
