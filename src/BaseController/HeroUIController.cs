/*
 * Drives the hero detail panel. SetHeroData binds a CharacterModel, wraps it in the shared
 * HeroData, fills the three equip slots from that wrapper's item list, and sets stats, stars, and
 * the level-up or evolution controls. ReloadData repaints the same view for the hero that is
 * already bound, without refilling the slots. curHero must be set through SetHeroData before
 * ReloadData, UpgradeHero, EvolutionHero or UsedHeroAction run, because each of them dereferences
 * it. EquipItem keeps _heroData.listItems in step with slot changes and then calls ReloadData.
 */
using solrezo.Character;
using solrezo.DataManager;
using solrezo.Items;
using Solrezo.DK.Setting;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace solrezo.BaseController
{

    public class HeroUIController : MonoBehaviour
    {
        [SerializeField]
        private Image imgHero;


        [SerializeField]
        private SpriteDataByString _classSprites;

        [Header("Basic Info")]
        [SerializeField] private TMP_Text _txtHeroName;
        [SerializeField] private TMP_Text _txtLevel;

        [SerializeField] private TMP_Text _txtHeroName2;
        [SerializeField] private TMP_Text _txtLevel2;

        [SerializeField] private TMP_Text _txtCP;
        [SerializeField] private Image _imgClassBagde;

        /// <summary>
        /// Star i is shown when i &lt; evolutionLevel, so evolutionLevel 2 lights stars 0 and 1 and
        /// hides the rest.
        /// </summary>
        [SerializeField] private GameObject[] _evolutionStars;

        [SerializeField] private Text lblHeroDes;
        [SerializeField] private Text lblDamage;
        [SerializeField] private Text lblAttachSpeed;
        [SerializeField] private Text lblCrit;
        [SerializeField] private Text lblAmor;
        [SerializeField] private Text lblBlood;

        [SerializeField] Image progressLevel;
        [SerializeField] Text btnUsed;
        /// <summary>
        /// Found lazily in UpdateButtonUseState as the Button on btnUsed's parent, and then cached.
        /// </summary>
        private Button _btnUseState;
        /// <summary>
        /// Rebound to each new hero through SetHeroModel; its listItems and stat getters feed the
        /// slots, the labels and the CP value.
        /// </summary>
        HeroData _heroData = new HeroData();
        [SerializeField] ListSkillUIController listSkillUI;

        [SerializeField] GameObject btnEvolution;
        [SerializeField] private GameObject btnLevelUp;

        [SerializeField] GameObject popupHeroUpgrade;

        [SerializeField] GameObject popupHeroEvolution;

        private void OnEnable()
        {
            // The slots are cleared on every enable, but data is reloaded only when a hero is
            // bound, since ReloadData dereferences curHero and would throw while it is still null.
            _itemEquipWeapon.ResetItem();
            _itemEquipArmor.ResetItem();
            _itemEquipArtifact.ResetItem();
            UpdateButtonUseState();
            if (curHero != null)
            {
                ReloadData();
                ReloadListSkill();
            }
        }

        private void Awake()
        {
        }


        private CharacterModel curHero;

        public CharacterModel GetCurentHero()
        {
            return curHero;
        }

        [SerializeField] private ItemEquipController _itemEquipWeapon;
        [SerializeField] private ItemEquipController _itemEquipArmor;
        [SerializeField] private ItemEquipController _itemEquipArtifact;

        public ItemEquipController GetCurWeapon()
        {
            return _itemEquipWeapon;
        }

        public ItemEquipController GetCurArmor()
        {
            return _itemEquipArmor;
        }

        public ItemEquipController GetCurArtifact()
        {
            return _itemEquipArtifact;
        }

        [SerializeField] private HeroOutGameUI _heroUI;
        [SerializeField] private UpgradeHeroController upgradeHeroController;

        [SerializeField] GameObject goldEvolution;
        [SerializeField] GameObject gemEvolution;
        [SerializeField] GameObject evolutionParticle;
        [SerializeField] GameObject btnEquip;
        public void ReloadListSkill()
        {
            if (listSkillUI != null)
            {
                listSkillUI.SetListSkillData(curHero);
            }
        }

        public void UpdateButtonUseState()
        {
            if (!btnUsed)
            {
                return;
            }

            // The parent lookup runs only until a Button is found; if btnUsed or that Button is
            // absent, the method returns and leaves the label unchanged.
            if (!_btnUseState)
            {
                Button button = btnUsed.transform.parent.GetComponent<Button>();
                if (button)
                {
                    _btnUseState = button;
                }
            }

            if (!_btnUseState)
            {
                return;
            }

            // The bound hero is compared with the saved main hero: a match disables the button and
            // shows "Using"; a null curHero or any other hero gives an enabled "Use".
            if (curHero != null && curHero.charID == GameDataManager.GetInstance().playerData._playerdata.mainHero)
            {
                _btnUseState.interactable = false;
                btnUsed.text = "Using";
            }
            else
            {
                _btnUseState.interactable = true;
                btnUsed.text = "Use";
            }
        }

        public void SetHeroData(CharacterModel _hero)
        {
            // Passing the hero that is already bound only repaints; the slots, the skill list and
            // the hero model are not rebuilt.
            if (curHero == _hero)
            {
                ReloadData();
                return;
            }

            curHero = _hero;
            // All three slots are emptied first, so a slot keeps no item from the previous hero
            // when the new hero has no item of that type.
            _itemEquipWeapon.EquipItem2(null);
            _itemEquipArmor.EquipItem2(null);
            _itemEquipArtifact.EquipItem2(null);
            if(btnEquip != null)
            {
                btnEquip.GetComponent<Button>().interactable = !curHero.equip;
                btnEquip.GetComponentInChildren<TextMeshProUGUI>().text = curHero.equip ? "Un Equip" : "Equip";
                btnEquip.GetComponentInChildren<TextMeshProUGUI>().text = "Equip";
            }
            _heroData.SetHeroModel(curHero);

            if (listSkillUI != null) listSkillUI.SetListSkillData(curHero);

            // evolutionLevel is 1-based here: level 1 reads evolutionList[0], and a level of 0 or
            // one above the list count would index out of range.
            EvolutionLevel curEvolutueLevel = curHero.evolutionList[curHero.evolutionLevel - 1];
            for (int i = 0; i < _evolutionStars.Length; i++)
            {
                _evolutionStars[i].SetActive(i < curHero.evolutionLevel);
            }

            // Each item goes to the slot for its type, so when two items share a type, the later
            // one in the list ends in the slot; types other than these three are ignored. Weapons
            // also update the hero animation, with the flag false here and true in EquipItem.
            for (int i = 0; i < _heroData.listItems.Count; i++)
            {
                ItemModel item = _heroData.listItems[i];
                if (item.itemType == ItemType.Weapon)
                {
                    _itemEquipWeapon.EquipItem2(item);
                    _heroUI.UpdateAnimationWithItem(item, false);
                }
                else if (item.itemType == ItemType.Armor)
                {
                    _itemEquipArmor.EquipItem2(item);
                }
                else if (item.itemType == ItemType.Artifact)
                {
                    _itemEquipArtifact.EquipItem2(item);
                }
            }
            if (_heroUI != null)
            {
                _heroUI.setHeroData(curHero);
            }

            UpdateHeroInfo();
            // Below the current evolution's level cap, level-up and the upgrade panel are shown.
            // At the cap, evolution is offered only if a next entry exists: for example, with
            // evolutionLevel 2 and three entries, the costs come from evolutionList[2], and each
            // cost badge appears only when its cost is above zero.
            if (curHero.level < curEvolutueLevel.maxLevel) //Check Evolution
            {
                if(btnLevelUp != null)
                {
                    btnLevelUp.SetActive(true);
                }

                if (btnEvolution != null)
                {
                    btnEvolution.SetActive(false);
                }

                if (upgradeHeroController != null)
                {
                    upgradeHeroController.gameObject.SetActive(true);
                }
            }
            else
            {
                if (btnLevelUp != null)
                {
                    btnLevelUp.SetActive(false);
                }

                if (btnEvolution != null)
                {
                    btnEvolution.SetActive(curHero.evolutionLevel < curHero.evolutionList.Count);
                    if (goldEvolution != null && curHero.evolutionLevel < curHero.evolutionList.Count)
                    {
                        goldEvolution.SetActive(curHero.evolutionList[curHero.evolutionLevel].goldEvolution > 0);
                        goldEvolution.GetComponentInChildren<Text>().text = MPHelper.FormatMoney(curHero.evolutionList[curHero.evolutionLevel].goldEvolution);
                    }

                    if (gemEvolution != null && curHero.evolutionLevel < curHero.evolutionList.Count)
                    {
                        gemEvolution.SetActive(curHero.evolutionList[curHero.evolutionLevel].gemEvolution > 0);
                        gemEvolution.GetComponentInChildren<Text>().text = MPHelper.FormatGameMoney(curHero.evolutionList[curHero.evolutionLevel].gemEvolution);
                    }
                }

                if (upgradeHeroController != null)
                {
                    upgradeHeroController.gameObject.SetActive(false);
                }
            }

            // The upgrade controller gets the hero even when it was just hidden, so its data is
            // current whenever it is shown again.
            if (upgradeHeroController != null)
            {
                upgradeHeroController.SetHeroData(curHero, this);
            }
        }

        public void UpgradeHero()
        {
            EvolutionLevel curEvolutueLevel = curHero.evolutionList[curHero.evolutionLevel - 1];
            // level + 1 <= maxLevel is the same test as level < maxLevel; popupHeroUpgrade is only
            // checked for presence, and the popup itself comes from GamePopupController.
            if (curHero.level + 1 <= curEvolutueLevel.maxLevel)
            {
                if (popupHeroUpgrade != null)
                {
                    GamePopupController.GetInstance().ShowPopupUpgradeHero(curHero,this);
                    
                }
            }          
        }

        public void EvolutionHero()
        {
            GamePopupController.GetInstance().ShowPopupEvolutionHero(curHero,this);
        }

        public void UsedHeroAction()
        {
            // Stores the hero as the main hero, saves at once, then has the hero list refresh its
            // states so the Use and Using labels change.
            GameDataManager.GetInstance().playerData._playerdata.mainHero = curHero.charID;
            PlayerManager.GetInstance().SavePlayerData();
            ListHeroesController.Instance.UpdateHeroUIStates();
        }

        /// <summary>
        /// Either argument may be null, for a plain equip or a plain unequip. The default weapon
        /// look comes back only when the removed item was a weapon and no other weapon remains in
        /// the list.
        /// </summary>
        public void EquipItem(ItemModel newItem, ItemModel oldItems)
        {
            if (newItem != null)
            {
                _heroData.listItems.Add(newItem);
                if (newItem.itemType == ItemType.Weapon)
                {
                    _heroUI.UpdateAnimationWithItem(newItem, true);
                }
            }

            if (oldItems != null)
            {
                _heroData.listItems.Remove(oldItems);

                if (_heroData.listItems.Find((ItemModel w) => { return w.itemType == ItemType.Weapon; }) == null)
                {
                    if (oldItems.itemType == ItemType.Weapon)
                    {
                        _heroUI.UpdateToDefaultWeapon();
                    }
                }
            }

            ReloadData();
        }

        void UpdateHeroInfo()
        {
            // Each stat is read once and shared by the labels and the CP formula below.
            float hDamage = _heroData.GetHeroDamage();
            float hAtkR = _heroData.GetHeroAtkRate();
            float hCritR = _heroData.GetHeroCritRate();
            float hCrit = _heroData.GetHeroCrit();
            float hArmor = _heroData.GetHeroArmor();
            float hBlood = _heroData.GetHeroBlood();

            if (_txtHeroName)
            {
                _txtHeroName.text = curHero.name;
            }

            if (_txtHeroName2)
            {
                _txtHeroName2.text = curHero.name;
            }

            if (_imgClassBagde)
            {
                _imgClassBagde.sprite = _classSprites.GetSprite(curHero.characterTypes.ToString());
            }

            if (_txtCP)
            {
                // CP = damage × attack rate × (1 + critRate% × crit%) × health × (1 + 0.05 ×
                // armor). For example, crit rate 20 and crit 150 give rCrit 0.3; damage 100 at
                // rate 1.2 gives 156; blood 1000 with armor 10 gives 1500; 156 × 1500 = 234000.
                // The int cast truncates any fraction.
                float rCrit = hCritR / 100 * (hCrit / 100);
                float rDamage = hDamage * hAtkR * (1 + rCrit);
                float rHealth = hBlood * (1 + 0.05f * hArmor);
                int cp = (int)(rDamage * rHealth * 1);
                MPHelper.DebugLog(string.Format("{0} CP: {1}", curHero.name, cp));
                _txtCP.text = string.Format("CP {0}", cp);
            }

            if (lblHeroDes != null)
            {
                lblHeroDes.text = curHero.description;
            }

            if (lblDamage != null)
            {
                lblDamage.text = MPHelper.FormatGameMoney(hDamage);
            }

            if (lblAttachSpeed != null)
            {
                // Attack rate is shown scaled by 100, so a rate of 1.2 displays as 120.
                lblAttachSpeed.text = MPHelper.FormatGameMoney(hAtkR * 100);
            }

            if (lblCrit != null)
            {
                lblCrit.text = string.Format("{0}%", MPHelper.FormatGameMoney(hCritR));
            }

            if (lblAmor != null)
            {
                lblAmor.text = MPHelper.FormatGameMoney(hArmor);
            }

            if (lblBlood != null)
            {
                lblBlood.text = MPHelper.FormatGameMoney(hBlood);
            }

            if (_txtLevel != null)
            {
                _txtLevel.text = string.Format("Level {0}", curHero.level);
            }

            if (_txtLevel2 != null)
            {
                _txtLevel2.text = string.Format("{0}", curHero.level);
            }
        }

        public void ReloadData()
        {
            // Same level and evolution branching as SetHeroData, but it leaves
            // upgradeHeroController active or inactive as it is, and only reloads the slots' own
            // data instead of re-equipping them.
            EvolutionLevel curEvolutueLevel = curHero.evolutionList[curHero.evolutionLevel - 1];
            UpdateHeroInfo();
            for (int i = 0; i < _evolutionStars.Length; i++)
            {
                _evolutionStars[i].SetActive(i < curHero.evolutionLevel);
            }
            //Evolution
            if (curHero.level + 1 <= curEvolutueLevel.maxLevel)
            {
                if (btnLevelUp != null)
                {
                    btnLevelUp.SetActive(true);
                }

                if (btnEvolution != null)
                {
                    btnEvolution.SetActive(false);
                }
            }
            else
            {
                if (btnLevelUp != null)
                {
                    btnLevelUp.SetActive(false);
                }

                if (btnEvolution != null)
                {
                    btnEvolution.SetActive(curHero.evolutionLevel < curHero.evolutionList.Count);
                    if (goldEvolution != null && curHero.evolutionLevel < curHero.evolutionList.Count)
                    {
                        goldEvolution.SetActive(curHero.evolutionList[curHero.evolutionLevel].goldEvolution > 0);
                        goldEvolution.GetComponentInChildren<Text>().text = MPHelper.FormatMoney(curHero.evolutionList[curHero.evolutionLevel].goldEvolution);
                    }

                    if (gemEvolution != null && curHero.evolutionLevel < curHero.evolutionList.Count)
                    {
                        gemEvolution.SetActive(curHero.evolutionList[curHero.evolutionLevel].gemEvolution > 0);
                        gemEvolution.GetComponentInChildren<Text>().text = MPHelper.FormatGameMoney(curHero.evolutionList[curHero.evolutionLevel].gemEvolution);
                    }
                }
            }

            _itemEquipWeapon.ReloadItemData();
            _itemEquipArmor.ReloadItemData();
            _itemEquipArtifact.ReloadItemData();

            if (upgradeHeroController != null)
            {
                upgradeHeroController.SetHeroData(curHero, this);
            }

            if (btnEquip != null)
            {
                btnEquip.GetComponent<Button>().interactable = !curHero.equip;
                btnEquip.GetComponentInChildren<TextMeshProUGUI>().text = curHero.equip ? "Un Equip" : "Equip";
                btnEquip.GetComponentInChildren<TextMeshProUGUI>().text = "Equip";
            }
        }

        public void EvolutionSuccess()
        {
            if(evolutionParticle != null)
            {
                // The template is cloned under the same parent at its local position and shown,
                // and each clone is destroyed after 2 seconds; the template is not changed, so
                // repeated calls can overlap clones.
                GameObject objParticle = Instantiate(evolutionParticle, evolutionParticle.transform.position, Quaternion.identity);
                objParticle.transform.SetParent(evolutionParticle.transform.parent);
                objParticle.transform.localPosition = evolutionParticle.transform.localPosition;
                objParticle.SetActive(true);
                Destroy(objParticle, 2);
            }
        }
    }
}
