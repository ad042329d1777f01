/*
 * Shows the castle lineup screen: one main-hero slot and four ally slots filled from the saved
 * castle record, drag-and-drop and equip actions that change the slots, and an animated total
 * combat-power label. LoadHeroSlotOnCastle reads CastleManager's current castle, fills the slots
 * and CastleManager's support-hero dictionary, then re-applies the highlighted lineup slot and
 * refreshes the CP label. UpdateAllies writes a slot change into the matching castle record field
 * and saves the record through CastleManager. Slot numbers 1 to 4 stand for leftHero1, rightHero1,
 * leftHero2 and rightHero2 throughout, and SelectHeroInLineUp also uses 0 for the main hero.
 */
using System.Collections;
using System.Collections.Generic;
using _Scripts.ServerData;
using solrezo.fairy;
using solrezo.Character;
using solrezo.config;
using solrezo.DataManager;
using solrezo.model;
using TMPro;
using UnityEngine;

namespace solrezo.BaseController
{
    public class CastleSlotUI : MonoBehaviour
    {
        /// <summary>
        /// Instance comes from the shared SingletonClass helper rather than from a field set in
        /// this class.
        /// </summary>
        public static CastleSlotUI Instance => SingletonClass<CastleSlotUI>.Instance;
        [SerializeField]
        HeroInCastleUI mainHero;

        [SerializeField]
        HeroInCastleUI leftHero1;

        [SerializeField]
        HeroInCastleUI leftHero2;

        [SerializeField]
        HeroInCastleUI rightHero1;

        [SerializeField]
        HeroInCastleUI rightHero2;

        [SerializeField]
        GameObject heroTab;

        [SerializeField]
        GameObject supportTab;

        [SerializeField]
        ListAlliesUI listAlliesUI;

        [SerializeField]
        ListMainHeroTabCastleUI lisHeroUI;

        [SerializeField]
        GameObject[] heroSelectObjs;

        /// <summary>
        /// Hero currently being dragged, set by OnSelectHero and read by EndSelectHero; nothing
        /// clears it after a drop.
        /// </summary>
        CharacterModel _selectHero;

        /// <summary>
        /// Maps slot number to hero ID for occupied ally slots; an ID of 0 or below in the castle
        /// record means the slot gets no entry.
        /// </summary>
        Dictionary<int, int> listHeroID = new Dictionary<int, int>();

        CastleModel curCastleModel;
        CastleDBModel curCastleDBModel;
        [SerializeField] TMP_Text txtTotalCP;
        /// <summary>
        /// Starts at -1, so the first ReloadCP always sees a change and animates up from -1 to the
        /// real total.
        /// </summary>
        long totalCp = -1;
        /// <summary>
        /// Currently highlighted lineup slot; 0 is the main hero and 1 to 4 are the ally slots.
        /// </summary>
        int selectSlot;

        /// <summary>
        /// Sums the five slots' CP. On a change, any running count-up is stopped so only one
        /// coroutine writes the label, and the new one starts from the last target value.
        /// </summary>
        public void ReloadCP()
        {
            if (txtTotalCP != null)
            {
                long _newTotalCp = mainHero.GetHeroCp() + leftHero1.GetHeroCp() + leftHero2.GetHeroCp() + rightHero1.GetHeroCp() + rightHero2.GetHeroCp();
                if (totalCp != _newTotalCp)
                {
                    if (ChangeCP != null)
                    {
                        StopCoroutine(ChangeCP);
                    }
                    ChangeCP = ChangeCPText(totalCp, _newTotalCp);
                    StartCoroutine(ChangeCP);
                }
            }
        }

        IEnumerator ChangeCP;
        /// <summary>
        /// Moves the shown number toward nextCp in steps of a tenth of the gap, one step per
        /// physics tick; a gap smaller than 10 uses steps of 1 or -1.
        /// </summary>
        IEnumerator ChangeCPText(long cur, long nextCp)
        {
            var shownCp = cur;
            // totalCp takes the target at once, so a ReloadCP call made during the animation
            // compares against the new value.
            totalCp = nextCp;
            var step = (nextCp - cur) / 10;
            if (step == 0)
                step = nextCp > cur ? 1 : -1;
            while (shownCp != nextCp)
            {
                shownCp = shownCp + step;
                // Example from -1 to 5000: step 500 shows -1, 499, … 4999, then 5499, whose size
                // is at least 5010, so the value snaps to 5000.
                if (Mathf.Abs(shownCp) >= Mathf.Abs(nextCp) + 10)
                    shownCp = nextCp;
                txtTotalCP.text = string.Format("Team CP {0}", shownCp);
                yield return new WaitForFixedUpdate();
            }
            txtTotalCP.text = string.Format("Team CP {0}", totalCp);
        }

        public void LoadHeroSlotOnCastle()
        {
            curCastleModel = CastleManager.GetInstance().curCastleModel;
            curCastleDBModel = CastleManager.GetInstance().curCastleDBModel;

            // The castle's level entry supplies the slot count. Each ally slot n gets true as its
            // second argument when that count is below n; a count of 2, for example, flags slots 3
            // and 4.
            CastleLevelupModel _castleLevel = curCastleModel.listLevelUp[curCastleModel.level - 1];
            PlayerDataModel _playerInGame = GameDataManager.GetInstance().playerData._playerdata;

            listHeroID.Clear();
            if (curCastleDBModel.leftHero1 > 0)
                listHeroID[1] = curCastleDBModel.leftHero1;
            if (curCastleDBModel.rightHero1 > 0)
                listHeroID[2] = curCastleDBModel.rightHero1;
            if (curCastleDBModel.leftHero2 > 0)
                listHeroID[3] = curCastleDBModel.leftHero2;
            if (curCastleDBModel.rightHero2 > 0)
                listHeroID[4] = curCastleDBModel.rightHero2;


            var mainHeroModel = GameDataManager.GetInstance().GetMainHero();
            if (mainHeroModel != null)
            {
                mainHeroModel.equip = true;
                mainHero.SetHeroData(mainHeroModel, false, curCastleDBModel);
            }
            else
            {
                mainHero.SetHeroData(null, false, curCastleDBModel);
            }

            // CastleManager's support-hero dictionary is emptied and refilled with only the heroes
            // that were found, and each is marked equipped; an ID with no matching hero still
            // passes null to its slot.
            var listSupport = CastleManager.GetInstance().GetListSupportHero();
            listSupport.Clear();
            if (listHeroID.ContainsKey(1))
            {
                var hero = GameDataManager.GetInstance().GetAlliesHeroWithID(listHeroID[1]);
                leftHero1.SetHeroData(hero, _castleLevel.slot < 1, curCastleDBModel);
                if (hero != null)
                {
                    hero.equip = true;
                    listSupport[1] = hero;
                }
            }
            else
            {
                leftHero1.SetHeroData(null, _castleLevel.slot < 1, curCastleDBModel);
            }

            if (listHeroID.ContainsKey(2))
            {
                var hero = GameDataManager.GetInstance().GetAlliesHeroWithID(listHeroID[2]);
                rightHero1.SetHeroData(hero, _castleLevel.slot < 2, curCastleDBModel);
                if (hero != null)
                {
                    hero.equip = true;
                    listSupport[2] = hero;
                }
            }
            else
            {
                rightHero1.SetHeroData(null, _castleLevel.slot < 2, curCastleDBModel);
            }

            if (listHeroID.ContainsKey(3))
            {
                var hero = GameDataManager.GetInstance().GetAlliesHeroWithID(listHeroID[3]);
                leftHero2.SetHeroData(hero, _castleLevel.slot < 3, curCastleDBModel);
                if (hero != null)
                {
                    hero.equip = true;
                    listSupport[3] = hero;
                }
            }
            else
            {
                leftHero2.SetHeroData(null, _castleLevel.slot < 3, curCastleDBModel);
            }

            if (listHeroID.ContainsKey(4))
            {
                var hero = GameDataManager.GetInstance().GetAlliesHeroWithID(listHeroID[4]);
                rightHero2.SetHeroData(hero, _castleLevel.slot < 4, curCastleDBModel);
                if (hero != null)
                {
                    hero.equip = true;
                    listSupport[4] = hero;
                }
            }
            else
            {
                rightHero2.SetHeroData(null, _castleLevel.slot < 4, curCastleDBModel);
            }

            // Re-applies the previously chosen highlight, then updates the CP label from the
            // freshly set slots.
            SelectHeroInLineUp(selectSlot);
            ReloadCP();
        }

        /// <summary>
        /// An ally hero notifies all four ally slots, and the main hero notifies only the main
        /// slot; the hero is kept for the drop in EndSelectHero.
        /// </summary>
        public void OnSelectHero(CharacterModel _hero)
        {
            _selectHero = _hero;
            if (_hero.isSupport)
            {
                leftHero1.OnSelectHero();
                leftHero2.OnSelectHero();
                rightHero1.OnSelectHero();
                rightHero2.OnSelectHero();
            }
            else
                mainHero.OnSelectHero();
        }

        /// <summary>
        /// Passes the drop position and the dragged hero to the same group of slots, then refreshes
        /// the CP label.
        /// </summary>
        public void EndSelectHero(Vector2 pos)
        {
            if (_selectHero == null)
                return;

            if (_selectHero.isSupport)
            {
                leftHero1.EndSelectHero(pos, _selectHero);
                leftHero2.EndSelectHero(pos, _selectHero);
                rightHero1.EndSelectHero(pos, _selectHero);
                rightHero2.EndSelectHero(pos, _selectHero);
            }
            else
                mainHero.EndSelectHero(pos, _selectHero);
            ReloadCP();
        }

        /// <summary>
        /// Removes the slot's entry first and re-adds it only for a new hero. The matching record
        /// field gets the new charID or 0, the record is saved through CastleManager, and
        /// slotCastle is set from its heroes; a slot number outside 1 to 4 leaves the fields
        /// unchanged but still saves.
        /// </summary>
        public void UpdateAllies(CharacterModel _curAllies, CharacterModel _newAllies, int slotID)
        {
            listHeroID.Remove(slotID);
            if (_newAllies != null)
            {
                listHeroID[slotID] = _newAllies.charID;
                switch (slotID)
                {
                    case 1:
                        curCastleDBModel.leftHero1 = _newAllies.charID;
                        break;
                    case 2:
                        curCastleDBModel.rightHero1 = _newAllies.charID;
                        break;
                    case 3:
                        curCastleDBModel.leftHero2 = _newAllies.charID;
                        break;
                    case 4:
                        curCastleDBModel.rightHero2 = _newAllies.charID;
                        break;
                }
            }
            else
            {
                switch (slotID)
                {
                    case 1:
                        curCastleDBModel.leftHero1 = 0;
                        break;
                    case 2:
                        curCastleDBModel.rightHero1 = 0;
                        break;
                    case 3:
                        curCastleDBModel.leftHero2 = 0;
                        break;
                    case 4:
                        curCastleDBModel.rightHero2 = 0;
                        break;
                }
            }
            CastleManager.GetInstance().UpdateCastle(curCastleDBModel);
            curCastleModel.slotCastle = curCastleDBModel.heroes;
        }

        /// <summary>
        /// Activates only the highlight object whose index equals slot. Slot 0 also reloads the
        /// main hero list, slots 1 to 4 only notify the five slot views, and any other value
        /// notifies none.
        /// </summary>
        public void SelectHeroInLineUp(int slot)
        {
            for (int i = 0; i < heroSelectObjs.Length; i++)
            {
                heroSelectObjs[i].SetActive(i == slot);
            }
            selectSlot = slot;
            switch (slot)
            {
                case 0:
                    rightHero1.SelectHeroInLineUp(slot);
                    rightHero2.SelectHeroInLineUp(slot);
                    mainHero.SelectHeroInLineUp(slot);
                    leftHero1.SelectHeroInLineUp(slot);
                    leftHero2.SelectHeroInLineUp(slot);

                    lisHeroUI.LoadListMainHero();
                    break;
                case 1:
                    rightHero1.SelectHeroInLineUp(slot);
                    rightHero2.SelectHeroInLineUp(slot);
                    mainHero.SelectHeroInLineUp(slot);
                    leftHero1.SelectHeroInLineUp(slot);
                    leftHero2.SelectHeroInLineUp(slot);
                    break;
                case 2:
                    rightHero1.SelectHeroInLineUp(slot);
                    rightHero2.SelectHeroInLineUp(slot);
                    mainHero.SelectHeroInLineUp(slot);
                    leftHero1.SelectHeroInLineUp(slot);
                    leftHero2.SelectHeroInLineUp(slot);
                    break;
                case 3:
                    rightHero1.SelectHeroInLineUp(slot);
                    rightHero2.SelectHeroInLineUp(slot);
                    mainHero.SelectHeroInLineUp(slot);
                    leftHero1.SelectHeroInLineUp(slot);
                    leftHero2.SelectHeroInLineUp(slot);
                    break;
                case 4:
                    rightHero1.SelectHeroInLineUp(slot);
                    rightHero2.SelectHeroInLineUp(slot);
                    mainHero.SelectHeroInLineUp(slot);
                    leftHero1.SelectHeroInLineUp(slot);
                    leftHero2.SelectHeroInLineUp(slot);
                    break;
            }
        }

        public void EquipAllies(CharacterModel _newAllies)
        {

        }

        public void EquipMainHero(HeroUIController _heroUI)
        {
            var _heroModel = _heroUI.GetCurentHero();
            mainHero.SelectHero(_heroModel);
            ReloadCP();
        }

        /// <summary>
        /// An already equipped hero is removed through UnEquipHero on all four ally slots.
        /// Otherwise the hero goes into the highlighted slot, and nothing is placed while the main
        /// slot (0) is highlighted.
        /// </summary>
        public void EquipAlliesHero(HeroSupportDetailUI _heroUI)
        {
            var _heroModel = _heroUI.GetCurentHero();
            if (_heroModel.equip == true)
            {
                leftHero1.UnEquipHero(_heroModel);
                rightHero1.UnEquipHero(_heroModel);
                leftHero2.UnEquipHero(_heroModel);
                rightHero2.UnEquipHero(_heroModel);
            }
            else
            {
                switch (selectSlot)
                {
                    case 1:
                        leftHero1.SelectHero(_heroModel);
                        break;
                    case 2:
                        rightHero1.SelectHero(_heroModel);
                        break;
                    case 3:
                        leftHero2.SelectHero(_heroModel);
                        break;
                    case 4:
                        rightHero2.SelectHero(_heroModel);
                        break;
                }
            }
            ReloadCP();
        }
    }
}
