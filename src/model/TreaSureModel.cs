/*
 * Models a treasure chest and draws its loot. GetItemLootBox calls GetRandomItem, which reads this
 * chest's LootBoxDBModel row by id, picks one of four tiers from base rates plus bonuses that grow
 * with the stored per-tier counters, updates and saves those counters, and returns 1 to 4. That
 * tier's list then goes to GetItemTreasure, which rolls against cumulative drop rates and falls
 * back to raid tickets. Rates are percentages, divided by 100 before comparing with Unity's random
 * value, and CopyFromOther copies a template chest's values.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using solrezo.DataManager;
using SQLite4Unity3d;

namespace solrezo.model
{
    [SelectionBase]
    public class TreaSureModel
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }



        public int x1Coin { get; set; }

        public int x1Gem { get; set; }
        public int x10Coin { get; set; }
        public int x10Gem { get; set; }


        /// <summary>
        /// Each tier pairs a raid-ticket count, handed out when no item in that tier's list is
        /// rolled, with a base rate in percent.
        /// </summary>
        public int raidTicketNormal { get; set; }
        public int raidTicketRateNormal { get; set; }
        public float normalRare;



        public int raidTicketMedium { get; set; }
        public int raidTicketRateMedium { get; set; }
        public float mediumRare;

        public int raidTicketHard { get; set; }
        public int raidTicketRateHard { get; set; }
        public float hardRare;

        public int raidTicketSuperHard { get; set; }
        public int raidTicketRateSuperHard { get; set; }
        public float superHardRate;

        /// <summary>
        /// Caps in percent: GetRandomItem shrinks a tier's bonus so base plus bonus stays at or
        /// below its cap.
        /// </summary>
        public float maxMediumRare;
        public float MaxHardRare;
        public float MaxsuperHardRate;

        /// <summary>
        /// Percent added to a tier's rate for each draw counted since that tier last came up.
        /// </summary>
        public float increaseMediumRare;
        public float increaseHardRare;
        public float increasesuperHardRate;

        public TreasureType treasureType;

      

        /// <summary>
        /// Deep copies the item lists so edits to the copy leave the source alone.
        /// </summary>
        public void CopyFromOther(TreaSureModel _other)
        {
            id = _other.id;
            name = _other.name;
            description = _other.description;
            x1Coin = _other.x1Coin;
            x1Gem = _other.x1Gem;
            x10Coin = _other.x10Coin;
            x10Gem = _other.x10Gem;
            raidTicketNormal = _other.raidTicketNormal;
            raidTicketRateNormal = _other.raidTicketRateNormal;
            normalRare = _other.normalRare;
            raidTicketMedium = _other.raidTicketMedium;
            raidTicketRateMedium = _other.raidTicketRateMedium;
            mediumRare = _other.mediumRare;
            raidTicketHard = _other.raidTicketHard;
            raidTicketRateHard = _other.raidTicketRateHard;
            hardRare = _other.hardRare;
            raidTicketSuperHard = _other.raidTicketSuperHard;
            raidTicketRateSuperHard = _other.raidTicketRateSuperHard;
            superHardRate = _other.superHardRate;
            maxMediumRare = _other.maxMediumRare;
            MaxHardRare = _other.MaxHardRare;
            MaxsuperHardRate = _other.MaxsuperHardRate;
            increaseMediumRare = _other.increaseMediumRare;
            increaseHardRare = _other.increaseHardRare;
            increasesuperHardRate = _other.increasesuperHardRate;
            treasureType = _other.treasureType;

            // The lists are cleared first so copying onto a chest that already holds items
            // replaces them rather than appending.
            listItemsNormal.Clear();
            listItemsMedium.Clear();
            listItemsHard.Clear();
            listItemsSuperHard.Clear();

            for (int i = 0; i < _other.listItemsNormal.Count; i++)
            {
                TreasureItemModel _newItem = new TreasureItemModel();
                _newItem.CopyFromOther(_other.listItemsNormal[i]);
                listItemsNormal.Add(_newItem);
            }

            for (int i = 0; i < _other.listItemsMedium.Count; i++)
            {
                TreasureItemModel _newItem = new TreasureItemModel();
                _newItem.CopyFromOther(_other.listItemsMedium[i]);
                listItemsMedium.Add(_newItem);
            }

            for (int i = 0; i < _other.listItemsHard.Count; i++)
            {
                TreasureItemModel _newItem = new TreasureItemModel();
                _newItem.CopyFromOther(_other.listItemsHard[i]);
                listItemsHard.Add(_newItem);
            }

            for (int i = 0; i < _other.listItemsSuperHard.Count; i++)
            {
                TreasureItemModel _newItem = new TreasureItemModel();
                _newItem.CopyFromOther(_other.listItemsSuperHard[i]);
                listItemsSuperHard.Add(_newItem);
            }

        }

       
        /// <summary>
        /// Set by each GetRandomItem call to the row it loads, updates and saves.
        /// </summary>
        private LootBoxDBModel _lootBoxDBModel;
        private int GetRandomItem()
        {
            _lootBoxDBModel = solrezo.DataManager.LootBoxManager.GetInstance().listLootBoxDBModel[id];
            // numbOpen counts every draw; each tier counter counts draws since that tier last came
            // up, since the branches below reset the winner and raise the others.
            _lootBoxDBModel.numbOpen++;

            // Example: 3 medium draws at 1.0 and 4 hard draws at 0.5 give bonuses of 3 and 2
            // percent.
            float _mediumRareIncrease = _lootBoxDBModel.numbMediumOpen * increaseMediumRare;
            float _hardRareIncrease = _lootBoxDBModel.numbHardOpen * increaseHardRare;
            float _superHardRateIncrease = _lootBoxDBModel.numbSuperHardOpen * increasesuperHardRate;

            float _normalRare = normalRare;
            float _mediumRare = mediumRare;
            float _hardRare = hardRare;
            float _superHardRate = superHardRate;

            // Hard and super-hard bonuses come out of the normal rate; if they exceed it, the
            // medium bonus is dropped and the shortfall comes out of the medium base, then the
            // hard base. Example: normal 10 with bonuses 8 and 5 gives -3, so medium 20 becomes
            // 17.
            float _temRarePoint = _normalRare - _superHardRateIncrease - _hardRareIncrease;
            if (_temRarePoint < 0)
            {
                _mediumRareIncrease = 0;
                _mediumRare = _mediumRare + _temRarePoint;
                if (_mediumRare < 0)
                {
                    _hardRare = _hardRare + _mediumRare;
                    _mediumRare = 0;
                }

            }
            // Each cap shrinks the bonus, which turns negative when the base rate alone is above
            // the cap.
            if (_mediumRare + _mediumRareIncrease > maxMediumRare)
            {
                _mediumRareIncrease = maxMediumRare - _mediumRare;
            }
            if (_hardRare + _hardRareIncrease > MaxHardRare)
            {
                _hardRareIncrease = MaxHardRare - _hardRare;
            }
            if (_superHardRate + _superHardRateIncrease > MaxsuperHardRate)
            {
                _superHardRateIncrease = MaxsuperHardRate - _superHardRate;
            }



            // Example: normal 70 with medium, hard and super bonuses of 3, 2 and 1 gives a 0.64
            // chance of the normal tier.
            float _normalRoll = UnityEngine.Random.value;

            int _itemRandomType = 0;
            // A normal result raises all three counters, so every rarer tier's bonus keeps
            // growing.
            if (_normalRoll <= (_normalRare - _mediumRareIncrease - _hardRareIncrease - _superHardRateIncrease) / 100)
            {
                _lootBoxDBModel.numbHardOpen++;
                _lootBoxDBModel.numbMediumOpen++;
                _lootBoxDBModel.numbSuperHardOpen++;
                _itemRandomType = 1;
            }
            else
            {
                float _mediumRoll = UnityEngine.Random.value;
                // The medium chance is its share of the three rarer tiers: medium 20, hard 8,
                // super 2 with bonuses 3, 2 and 1 give 23 of 36, about 0.64.
                float _getMeduimRate = (_mediumRare + _mediumRareIncrease) / (_mediumRare + _hardRare + _superHardRate + _mediumRareIncrease + _hardRareIncrease + _superHardRateIncrease);
                if (_mediumRoll <= _getMeduimRate)
                {
                    _lootBoxDBModel.numbMediumOpen = 0;
                    _lootBoxDBModel.numbHardOpen++;
                    _lootBoxDBModel.numbSuperHardOpen++;
                    _itemRandomType = 2;
                }
                else
                {
                    // A third roll splits what is left between hard and super-hard by the same
                    // share rule.
                    float _hardRoll = UnityEngine.Random.value;
                    float _getHardRate = (_hardRare + _hardRareIncrease) / (_hardRare + _superHardRate + _hardRareIncrease + _superHardRateIncrease);

                    if (_hardRoll <= _getHardRate)
                    {
                        _lootBoxDBModel.numbMediumOpen++;
                        _lootBoxDBModel.numbHardOpen = 0;
                        _lootBoxDBModel.numbSuperHardOpen++;
                        _itemRandomType = 3;
                    }
                    else
                    {
                        _lootBoxDBModel.numbMediumOpen++;
                        _lootBoxDBModel.numbHardOpen++;
                        _lootBoxDBModel.numbSuperHardOpen = 0;
                        _itemRandomType = 4;
                    }

                }


            }
            // The row is saved once, after all counter changes for this draw.
            solrezo.DataManager.LootBoxManager.GetInstance().SaveLootBoxDbModel(_lootBoxDBModel);


            return _itemRandomType;
        }

        private TreasureItemModel GetItemTreasure(List<TreasureItemModel> _listItem, int numbRaidTicket)
        {
            // The sort builds a new list, so the caller's list keeps its order; higher drop rates
            // are tested first.
            _listItem = _listItem.OrderByDescending(o => o.dropRate).ToList();
            float _roll = UnityEngine.Random.value;
            float _temRate = 0;
            // Rates add up: 50, 30 and 10 give thresholds 0.5, 0.8 and 0.9, so a roll of 0.85
            // picks the third item.
            for (int j = 0; j < _listItem.Count; j++)
            {
                TreasureItemModel _item = _listItem[j];
                _temRate = _temRate + (_item.dropRate / 100);
                if (_roll <= _temRate)
                {
                    return _item;
                }
            }
            // When the rates sum below the roll, as with 0.95 above, this tier's raid-ticket count
            // is returned with item id -1; the nested initializer sets these values on the
            // existing items object.
            return new TreasureItemModel() { numb = numbRaidTicket, items = { itemID = -1, itemName = "Raid Ticket" } };
        }


        /// <summary>
        /// Every call changes and saves this chest's counters before the chosen tier's list is
        /// rolled.
        /// </summary>
        public TreasureItemModel GetItemLootBox()
        {
            switch (GetRandomItem())
            {

                case 1:
                    return GetItemTreasure(listItemsNormal, raidTicketNormal);
                case 2:
                    return GetItemTreasure(listItemsMedium, raidTicketMedium);
                case 3:
                    return GetItemTreasure(listItemsHard, raidTicketHard);
                case 4:
                    return GetItemTreasure(listItemsSuperHard, raidTicketSuperHard);
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Tutorial draw that always yields ally hero 1, count 1, and leaves the chest counters
        /// alone.
        /// </summary>
        public TreasureItemModel GetItemLootBoxTutorial()
        {
            TreasureItemModel _newItem = new TreasureItemModel();
            _newItem.items.bonusItemTypes = BonusItems.BonusItemType.AllyHero;
            _newItem.items.itemID = 1;
            _newItem.numb = 1;
            // A row is created only if the hero is not owned yet, so an existing ally keeps its
            // level.
            if (!GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(_newItem.items.itemID))
            {
                AllyHeroesDBModel _herodb = new AllyHeroesDBModel();
                _herodb.charID = _newItem.items.itemID;
                _herodb.level = 1;
                _herodb.items = "";
                _herodb.skillLevel = "1";
                GameDataManager.GetInstance().playerData.listAllyHeroesDB[_newItem.items.itemID] = _herodb;
                PlayerManager.GetInstance().SaveAllyHeroes(_herodb);
            }
            return _newItem;
        }



        /// <summary>
        /// Drop tables per tier; GetItemLootBox passes one of them to GetItemTreasure.
        /// </summary>
        public List<TreasureItemModel> listItemsNormal = new List<TreasureItemModel>();
        public List<TreasureItemModel> listItemsMedium = new List<TreasureItemModel>();
        public List<TreasureItemModel> listItemsHard = new List<TreasureItemModel>();
        public List<TreasureItemModel> listItemsSuperHard = new List<TreasureItemModel>();

        public enum TreasureType
        {
            Wooden  = 0,
            Silver = 1,
            Gold = 2,
            Platium = 3,
            Diamond = 4
        }
    }

    /// <summary>
    /// Wrapper holding a list of treasure chests.
    /// </summary>
    [SelectionBase]
    public class ListTreaSureModelSave
    {
        public List<TreaSureModel> listTreaSureModel = new List<TreaSureModel>();
    }

   
}
