/*
 * Shows one hero card in the castle hero list, with name, level, portrait, equipped check mark and
 * a combat power (CP) figure. SetMainHeroData fills the card for the main hero and SetHeroData
 * fills it for a support hero. Each one loads the stats into a private HeroData and derives CP
 * from them. Update watches the hero's level every frame and redraws the level and CP when it
 * changes. SelectHero shows the card's highlight and passes the hero and this card's GameObject to
 * CastleController.
 */
using UnityEngine;
using UnityEngine.UI;
using solrezo.Character;
using TMPro;

namespace solrezo.BaseController
{
    public class HeroCellTabCastleUI : MonoBehaviour
    {
        [SerializeField]
        Text lblName;

        [SerializeField]
        Text lblLevel;

        [SerializeField]
        Image imgHero;

        [SerializeField]
        GameObject checkMarkObj;

        /// <summary>
        /// The hero shown by this card; Update reads it every frame, so it stays null until one of
        /// the Set methods runs.
        /// </summary>
        CharacterModel curHero;

        Texture2D _heroTexture;

        [SerializeField]
        GameObject selectHero;

        [SerializeField]
        TMP_Text _txtCP;


        /// <summary>
        /// Starts at -1, so the first Update after a hero is assigned redraws the level and CP
        /// unless that hero's level is also -1.
        /// </summary>
        private int curHeroLevel = -1;

        /// <summary>
        /// Loaded with main-hero stats by SetMainHeroData or with ally stats by SetHeroData; Update
        /// reuses whichever was loaded last and does not reload it.
        /// </summary>
        HeroData _heroData = new HeroData();

        private void Update()
        {
            // The Set methods do not update curHeroLevel, so Update may redraw a hero right after
            // a Set call already drew it.
            if (curHero != null && curHeroLevel != curHero.level)
            {
                lblLevel.text = curHero.level.ToString();
                curHeroLevel = curHero.level;
                if (_heroData != null && _txtCP != null)
                {
                    // Uses the same CP formula as the two Set methods, so a change to one copy
                    // must be made in all three to keep the card consistent.
                    float maxAtk = _heroData.GetHeroDamage();
                    float atkSpeed = _heroData.GetHeroAtkRate();
                    float critRate = _heroData.GetHeroCritRate();
                    float critDamage = _heroData.GetHeroCrit();
                    float deffensePoint = _heroData.GetHeroArmor();
                    float health = _heroData.GetHeroBlood();

                    // Calculate Critical Damage based on crit rate and crit damage
                    float critMultiplier = critRate / 100 * (critDamage / 100);
                    
                    // Normalize ATK using attack speed and critical
                    float normalizedATK = maxAtk * atkSpeed * (1 + critMultiplier);
                    
                    // Normalize DEF using defense point and health
                    float normalizedDEF = health * (1 + 0.05f * deffensePoint);
                    
                    // Calculate combat power
                    int combatPower = (int)(normalizedATK * normalizedDEF * 1f);

                    // The cast to int truncates toward zero, so 234000.9 would show as "CP
                    // 234000".
                    MPHelper.DebugLog(string.Format("{0} CP: {1}", curHero.name, combatPower));
                    _txtCP.text = string.Format("CP {0}", combatPower);
                }
            }
        }

        public CharacterModel GetCurrentHero()
        {
            return curHero;
        }

        /// <summary>
        /// Fills the card for the main hero: the name comes from the current evolution stage when
        /// evolutionLevel is above 0 and the hero has evolutions, otherwise from the base name.
        /// </summary>
        public void SetMainHeroData(CharacterModel _hero)
        {
            curHero = _hero;
            if (curHero.evolutionList != null && curHero.evolutionList.Count > 0 && curHero.evolutionLevel > 0)
            {
                // evolutionLevel counts from 1, so level 1 reads the first entry of evolutionList.
                EvolutionLevel _evolutionLevel = curHero.evolutionList[curHero.evolutionLevel - 1];
                lblName.text = _evolutionLevel.name;
                lblLevel.text = curHero.level.ToString();
            }
            else
            {
                lblName.text = curHero.name;
                lblLevel.text = curHero.level.ToString();
            }
            // charID counts from 1: charID 1 takes the first sprite in the main-hero image list.
            imgHero.sprite = DataManager.GamePrefabsManager.GetInstance().GetListImgMainHero()[curHero.charID - 1];
            if (checkMarkObj != null)
            {
                // The check mark mirrors the hero's equip flag and is skipped when the card has no
                // check mark object.
                checkMarkObj.SetActive(curHero.equip);
            }

            if (_txtCP != null)
            {
                // The stats are loaded only when the card has a CP label, and Update also checks
                // _txtCP, so cards without a label never compute CP.
                _heroData.SetHeroModel(_hero);

                // Example: damage 100, attack rate 1.2, crit rate 20, crit damage 150, armor 10
                // and blood 1000 give a crit multiplier of 0.2 × 1.5 = 0.3, ATK = 100 × 1.2 × 1.3
                // = 156, DEF = 1000 × (1 + 0.5) = 1500, so CP = 234000.
                float maxAtk = _heroData.GetHeroDamage();
                float atkSpeed = _heroData.GetHeroAtkRate();
                float critRate = _heroData.GetHeroCritRate();
                float critDamage = _heroData.GetHeroCrit();
                float deffensePoint = _heroData.GetHeroArmor();
                float health = _heroData.GetHeroBlood();

                // Calculate Critical Damage based on crit rate and crit damage
                float critMultiplier = critRate / 100 * (critDamage / 100);

                // Normalize ATK using attack speed and critical
                float normalizedATK = maxAtk * atkSpeed * (1 + critMultiplier);

                // Normalize DEF using defense point and health
                float normalizedDEF = health * (1 + 0.05f * deffensePoint);

                // Calculate combat power
                int combatPower = (int)(normalizedATK * normalizedDEF * 1f);

                MPHelper.DebugLog(string.Format("{0} CP: {1}", curHero.name, combatPower));
                _txtCP.text = string.Format("CP {0}", combatPower);
            }
        }

        /// <summary>
        /// Same steps as SetMainHeroData, except that the portrait comes from the support image
        /// list and the stats are loaded through SetAlliesHeroModel.
        /// </summary>
        public  void SetHeroData(CharacterModel _hero)
        {
            curHero = _hero;
            if (curHero.evolutionList != null && curHero.evolutionList.Count > 0 && curHero.evolutionLevel > 0)
            {
                EvolutionLevel _evolutionLevel = curHero.evolutionList[curHero.evolutionLevel - 1];
                lblName.text = _evolutionLevel.name;
                lblLevel.text = curHero.level.ToString();
            }
            else
            {
                lblName.text = curHero.name;
                lblLevel.text = curHero.level.ToString();
            }
            // Indexed by charID - 1, like the main-hero list, but into the support sprite list.
            imgHero.sprite = DataManager.GamePrefabsManager.GetInstance().GetListImgSupport()[curHero.charID - 1];
            if (checkMarkObj != null)
            { 
                checkMarkObj.SetActive(curHero.equip);
            }

            if (_txtCP != null)
            {
                _heroData.SetAlliesHeroModel(_hero);

                float maxAtk = _heroData.GetHeroDamage();
                float atkSpeed = _heroData.GetHeroAtkRate();
                float critRate = _heroData.GetHeroCritRate();
                float critDamage = _heroData.GetHeroCrit();
                float deffensePoint = _heroData.GetHeroArmor();
                float health = _heroData.GetHeroBlood();

                // Calculate Critical Damage based on crit rate and crit damage
                float critMultiplier = critRate / 100 * (critDamage / 100);

                // Normalize ATK using attack speed and critical
                float normalizedATK = maxAtk * atkSpeed * (1 + critMultiplier);

                // Normalize DEF using defense point and health
                float normalizedDEF = health * (1 + 0.05f * deffensePoint);

                // Calculate combat power
                int combatPower = (int)(normalizedATK * normalizedDEF * 1f);

                MPHelper.DebugLog(string.Format("{0} CP: {1}", curHero.name, combatPower));
                _txtCP.text = string.Format("CP {0}", combatPower);
            }
        }

        /// <summary>
        /// Turns on this card's highlight without turning off any other card's, then hands the hero
        /// and this GameObject to CastleController when it exists.
        /// </summary>
        public void SelectHero()
        {
            if (selectHero != null)
            {
                selectHero.SetActive(true);
            }
            if (CastleController.Instance != null)
            {
                CastleController.Instance.SelectHero(curHero, gameObject);
            }
        }

        /// <summary>
        /// Only toggles the highlight; unlike the parameterless overload, it does not notify
        /// CastleController.
        /// </summary>
        public void SelectHero(bool select)
        {
            if (selectHero != null)
            {
                selectHero.SetActive(select);
            }
        }
    }
}
