/*
 * Turns a hero into battle stats. SetHeroModel or SetAlliesHeroModel stores the hero and fills
 * listItems, and each getter then reads both. A getter combines Base, the stage's value plus the
 * per-level gain, with Items, the sum over equipped items at each item's own level. Damage, attack
 * rate, armor and blood are computed as (base + flat item bonus) × (1 + item percent / 100). For
 * example, base 100 with +20 flat and +10% gives 120 × 1.1 = 132. If neither setter has run, Base
 * returns 0 and the item list is empty.
 */
using System;
using System.Collections.Generic;
using solrezo.DataManager;
using solrezo.Items;

namespace solrezo.Character
{
    /// <summary>
    /// Computes a hero's effective stats: its evolution stage at its level, plus the items it has
    /// equipped (flat bonuses first, then percent bonuses).
    /// </summary>
    public class HeroData
    {
        public List<ItemModel> listItems = new List<ItemModel>();
        private CharacterModel _hero;

        /// <summary>
        /// A main hero: its equipped items are read from its saved row.
        /// </summary>
        public void SetHeroModel(CharacterModel hero)
        {
            _hero = hero;
            listItems = new List<ItemModel>();
            var playerData = GameDataManager.GetInstance().playerData;
            // If the hero, the player data or the hero's saved row is missing, the item list stays
            // empty and only Base contributes.
            if (hero == null || playerData == null || !playerData.listMainHeroesDB.TryGetValue(hero.charID, out MainHeroesDBModel heroDb))
            {
                return;
            }
            // Covers the weapon, armor and artifact slots; an ID of 0 means the slot is empty, and
            // IDs not found in listAllItemsDB are skipped.
            foreach (int counterID in new[] { heroDb.itemWeapon, heroDb.itemArmor, heroDb.itemArtifact })
            {
                if (counterID > 0 && playerData.listAllItemsDB.TryGetValue(counterID, out ItemsDBModel itemDb) && itemDb._itemModel != null)
                {
                    listItems.Add(itemDb._itemModel);
                }
            }
        }

        /// <summary>
        /// An ally: allies carry no items.
        /// </summary>
        public void SetAlliesHeroModel(CharacterModel hero)
        {
            _hero = hero;
            listItems = new List<ItemModel>();
        }

        /// <summary>
        /// Without evolution stages, the hero's own field is used. Otherwise the stage index is
        /// clamped, and level is treated as at least 1. For example, stage damage 50, per-level
        /// gain 5 and level 4 give 50 + 5 × 3 = 65.
        /// </summary>
        private float Base(Func<CharacterModel, float> heroValue, Func<EvolutionLevel, float> stageValue, Func<LevelUpCharacter, float> perLevel)
        {
            if (_hero == null)
            {
                return 0;
            }
            if (_hero.evolutionList == null || _hero.evolutionList.Count == 0)
            {
                return heroValue(_hero);
            }
            EvolutionLevel stage = _hero.evolutionList[Math.Clamp(_hero.evolutionLevel - 1, 0, _hero.evolutionList.Count - 1)];
            return stageValue(stage) + perLevel(stage._levelUpModel) * (Math.Max(_hero.level, 1) - 1);
        }

        /// <summary>
        /// The item's own level is passed to each bonus function; with no items, the total is 0.
        /// </summary>
        private float Items(Func<ItemModel, int, float> itemValue)
        {
            float total = 0;
            foreach (ItemModel item in listItems)
            {
                total += itemValue(item, item.level);
            }
            return total;
        }

        public float GetHeroDamage()
        {
            float flat = Base(h => h.damage, e => e.damage, l => l.damage) + Items((i, lv) => i.GetItemDamage(lv));
            return flat * (1 + Items((i, lv) => i.GetItemDamagePecentBulf(lv)) / 100f);
        }

        public float GetHeroAtkRate()
        {
            float flat = Base(h => h.atkRate, e => e.atkRate, l => l.atkRate) + Items((i, lv) => i.GetItemAtkRate(lv));
            return flat * (1 + Items((i, lv) => i.GetItemAtkRatePecentBulf(lv)) / 100f);
        }

        public float GetHeroCritRate()
        {
            // Crit rate has no percent bonus, and items add to it directly.
            return Base(h => h.critRate, e => e.critRate, l => l.critRate) + Items((i, lv) => i.GetItemCrit(lv));
        }

        public float GetHeroCrit()
        {
            // Crit and range depend on the hero alone; items never change them.
            return Base(h => h.crit, e => e.crit, l => l.crit);
        }

        public float GetHeroArmor()
        {
            float flat = Base(h => h.armor, e => e.armor, l => l.armor) + Items((i, lv) => i.GetItemArmorBulf(lv));
            return flat * (1 + Items((i, lv) => i.GetItemArmorBulfPecent(lv)) / 100f);
        }

        public float GetHeroBlood()
        {
            float flat = Base(h => h.blood, e => e.blood, l => l.blood) + Items((i, lv) => i.GetItemBloodBulf(lv));
            return flat * (1 + Items((i, lv) => i.GetItemBloodBulfPecent(lv)) / 100f);
        }

        public float GetHeroRange()
        {
            return Base(h => h.atkRange, e => e.atkRange, l => l.atkRange);
        }

        public float GetHeroRegain()
        {
            // Neither the hero nor the stage has a base value for these effects, so at level 1
            // only items count; each further level adds the stage's per-level gain.
            return Base(h => 0, e => 0, l => l.regain) + Items((i, lv) => i.GetItemRegain(lv));
        }

        public float GetHeroSlow()
        {
            return Base(h => 0, e => 0, l => l.slow) + Items((i, lv) => i.GetItemSlow(lv));
        }

        public float GetHeroStun()
        {
            return Base(h => 0, e => 0, l => l.stun) + Items((i, lv) => i.GetItemStun(lv));
        }

        public float GetHeroFallBack()
        {
            return Base(h => 0, e => 0, l => l.fallBack) + Items((i, lv) => i.GetItemFailBack(lv));
        }

        public float GetHeroDps()
        {
            // Comes from items only.
            return Items((i, lv) => i.GetItemDps(lv));
        }
    }
}
