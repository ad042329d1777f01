/*
 * Shows one castle line-up slot and handles equipping a hero into it. Slot 0 holds the main hero
 * and any other slotID holds an ally. SetHeroData draws the slot, writes the hero into
 * CastleManager's support-hero collection under slotID (or removes that entry when the slot is
 * empty), and loads the hero's stats for GetHeroCp. SelectHero, EndSelectHero and UnEquipHero
 * change equip flags, persist the main-hero choice for slot 0, and refresh the main-hero list, the
 * allies list or CastleSlotUI. Update keeps the level label in step with the hero model.
 */
using solrezo.Character;
using solrezo.DataManager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{
    public class HeroInCastleUI : MonoBehaviour
    {
        [SerializeField]
        Image imgHero;

        [SerializeField]
        Text lblHeroName;

        [SerializeField]
        Text lvlLevel;

        /// <summary>
        /// Starts locked, so OnSelectHero does nothing until SetHeroData passes an unlocked state.
        /// </summary>
        bool _isLock = true;

        [SerializeField]
        GameObject lockObj;

        [SerializeField]
        GameObject heroInfoObj;

        [SerializeField]
        GameObject iconPlus;

        [SerializeField]
        GameObject iconChoose;

        [SerializeField]
        GameObject imgCheckMark;

        /// <summary>
        /// 0 selects main-hero handling (SetHeroModel, saving mainHero); any other value is an ally
        /// slot, and the value also serves as the key into CastleManager's support-hero collection.
        /// </summary>
        [SerializeField]
        int slotID;

        [SerializeField]
        HeroOutGameUI _heroUI;

        CharacterModel curHero;

        CastleDBModel curCastleDBModel;

        /// <summary>
        /// Loaded only in SetHeroData when a hero is present; GetHeroCp reads whatever it last
        /// received.
        /// </summary>
        HeroData _heroData = new HeroData();

        [Header("Tutorial")]
        [SerializeField]
        TutorialEquipHero _tutorialEquip;

        public CharacterModel GetCurentHero()
        {
            return curHero;
        }

        /// <summary>
        /// Rewrites the label every frame, so level changes made elsewhere appear without another
        /// SetHeroData call.
        /// </summary>
        private void Update()
        {
            if (curHero != null)
            {
                lvlLevel.text = "lv " + curHero.level;
            }            
        }

        /// <summary>
        /// Callers pass null for heroModel to show an empty slot. isLock also sets whether the
        /// slot's Button is clickable, so the object must carry a Button component.
        /// </summary>
        public void SetHeroData(CharacterModel heroModel, bool isLock, CastleDBModel _curCastleDBModel)
        {
            curHero = heroModel;
            _isLock = isLock;
            gameObject.GetComponent<Button>().interactable = !_isLock;
            curCastleDBModel = _curCastleDBModel;

            // Empty slot: the plus icon appears only when the slot is unlocked, and the check mark
            // is hidden.
            if (heroModel == null)
            {
                heroInfoObj.SetActive(false);
                iconPlus.SetActive(!isLock);
                if (lockObj != null)
                {
                    lockObj.SetActive(isLock);
                }
                if (imgCheckMark != null)
                {
                    imgCheckMark.SetActive(false);
                }

                // Removes this slot's entry, so the slot no longer counts a support hero.
                CastleManager.GetInstance().GetListSupportHero().Remove(slotID);
            }
            else
            {
                // When a hero is present but the slot is locked, the hero info stays hidden, yet
                // the hero is still recorded and its stats are still loaded.
                heroInfoObj.SetActive(!isLock);
                iconPlus.SetActive(false);
                // The main slot loads main-hero stats and other slots load ally stats, which can
                // give different CP for the same model.
                if (slotID == 0)
                {
                    _heroData.SetHeroModel(heroModel);
                }
                else
                {
                    _heroData.SetAlliesHeroModel(heroModel);
                }
                if (lockObj != null)
                {
                    lockObj.SetActive(isLock);
                }
                if (curHero.evolutionList != null && curHero.evolutionList.Count > 0 && curHero.evolutionLevel > 0)
                {
                    EvolutionLevel _evolutionLevel = curHero.evolutionList[curHero.evolutionLevel - 1];
                    lblHeroName.text = _evolutionLevel.name;
                    lvlLevel.text = "lv " + curHero.level;
                }
                else
                {
                    lblHeroName.text = curHero.name;
                    lvlLevel.text = "lv " + curHero.level;
                }
                // Writes the hero under slotID, replacing any hero stored there before.
                CastleManager.GetInstance().GetListSupportHero()[slotID] = curHero;
                _heroUI.setHeroData(curHero);
                if (imgCheckMark != null)
                {
                    imgCheckMark.SetActive(!isLock);
                }
                // Only slots that have a tutorial component report the equip to the tutorial, and
                // they do so on every SetHeroData call with a hero.
                if (_tutorialEquip != null)
                {
                    _tutorialEquip.EquipHero();
                }
            }
        }

        /// <summary>
        /// Returns 0 when there is no hero or the hero is not equipped. The result uses the stats
        /// last loaded by SetHeroData.
        /// </summary>
        public long GetHeroCp()
        {
            if (_heroData != null && curHero != null && curHero.equip)
            {
                var damage = _heroData.GetHeroDamage();
                var atk_speed = _heroData.GetHeroAtkRate();
                var critRate = _heroData.GetHeroCritRate();
                var critDamage = _heroData.GetHeroCrit();
                var deffense = _heroData.GetHeroArmor();
                var bloodPoint = _heroData.GetHeroBlood();
                // This formula differs from the card's. Example: critDamage 150 and critRate 20 give
                // (1.5 + 0.3 - 1) * 0.2 = 0.16.
                var critAvgMul = (critDamage * 0.01f + critDamage * 0.01f * critRate * 0.01f - 1) * critRate * 0.01f;
                float normalizedAtk = damage * atk_speed * (1 + critAvgMul);
                double normalizedDef = bloodPoint * (1 + 0.05 * deffense);
                // The product is cast to long, so any fraction is dropped.
                return (long)(normalizedAtk * normalizedDef * 0.115f);
            }
            return 0;
        }

        /// <summary>
        /// Shows the drop-target highlight only for unlocked slots.
        /// </summary>
        public void OnSelectHero()
        {
            if (_isLock)
            {
                return;
            }
            else
            {
                iconChoose.SetActive(true);
            }
        }

        /// <summary>
        /// Acts only when the given hero is the one in this slot. It clears the equip flag, redraws
        /// the slot as empty (which also removes its collection entry), reloads the allies list if
        /// present, then tells CastleSlotUI about the slot with null for both the old and new hero.
        /// </summary>
        public void UnEquipHero(CharacterModel _heroSelect)
        {
            if (_heroSelect == curHero)
            {
                _heroSelect.equip = false;
                curHero = null;
                SetHeroData(curHero, _isLock, curCastleDBModel);
                if (ListAlliesUI.Instance != null)
                {
                    ListAlliesUI.Instance.ReloadListAllies();
                }
                CastleSlotUI.Instance.UpdateAllies(curHero, null, slotID);
            }
        }

        /// <summary>
        /// Choosing the hero already in the slot does nothing. Otherwise the current hero loses its
        /// equip flag before the new one gains it.
        /// </summary>
        public void SelectHero(CharacterModel _heroSelect)
        {
            if (_heroSelect == curHero)
            {
                return;
            }
            else
            {
                if (curHero != null)
                {
                    curHero.equip = false;
                }
                _heroSelect.equip = true;
                // The old hero is kept before SetHeroData, because SetHeroData overwrites curHero
                // and CastleSlotUI needs both heroes.
                CharacterModel _oldHero = curHero;
                SetHeroData(_heroSelect, _isLock, curCastleDBModel);

                // For the main slot, the chosen charID is stored as mainHero and the player data
                // is saved; ally slots refresh the allies list and CastleSlotUI instead.
                if (slotID == 0)
                {
                    GameDataManager.GetInstance().playerData._playerdata.mainHero = _heroSelect.charID;
                    PlayerManager.GetInstance().SavePlayerData();
                    if (ListMainHeroTabCastleUI.Instance != null)
                    {
                        ListMainHeroTabCastleUI.Instance.ReloadListHero();
                    }
                }
                else
                {
                    if (ListAlliesUI.Instance != null)
                    {
                        ListAlliesUI.Instance.ReloadListAllies();
                    }
                    CastleSlotUI.Instance.UpdateAllies(_oldHero, _heroSelect, slotID);
                }
            }
        }

        /// <summary>
        /// Ends a drag. The highlight is always hidden, and the hero is equipped only if the drop
        /// point falls inside the highlight's rectangle and differs from the current hero.
        /// </summary>
        public void EndSelectHero(Vector2 pos, CharacterModel _heroSelect)
        {
            iconChoose.SetActive(false);
            if (_heroSelect == curHero)
            {
                return;
            }
            // pos is a world position; it is converted with the main camera before the rectangle
            // test, which uses the same camera.
            Vector2 screenPos = Camera.main.WorldToScreenPoint(pos);
            if(RectTransformUtility.RectangleContainsScreenPoint(iconChoose.GetComponent<RectTransform>(), screenPos, Camera.main))
            {
                if (curHero != null)
                {
                    if (!_heroSelect.equip)
                    {
                        curHero.equip = false;
                    }
                    curHero.equip = false;
                }
                _heroSelect.equip = true;
                // The main-hero list is reloaded before mainHero is saved, which is the reverse of
                // SelectHero's order.
                if (slotID == 0)
                {
                    if (ListMainHeroTabCastleUI.Instance != null)
                    {
                        ListMainHeroTabCastleUI.Instance.ReloadListHero();
                    }
                    GameDataManager.GetInstance().playerData._playerdata.mainHero = _heroSelect.charID;
                    PlayerManager.GetInstance().SavePlayerData();
                }
                else
                {
                    if (ListAlliesUI.Instance != null)
                    {
                        ListAlliesUI.Instance.ReloadListAllies();
                    }
                    // Runs before SetHeroData, so curHero here is still the previous occupant and
                    // is passed as the old hero.
                    CastleSlotUI.Instance.UpdateAllies(curHero, _heroSelect, slotID);
                }
                SetHeroData(_heroSelect, _isLock, curCastleDBModel);
            }           
        }

        public void SelectHeroInLineUp(int slot)
        {
        }

    }

}
