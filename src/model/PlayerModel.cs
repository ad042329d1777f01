/*
 * Holds the player's runtime state: the saved player record, owned heroes, owned items and craft
 * rows, built from PlayerManager's saved data and merged with GameDataManager's master templates.
 * GetPlayerData is the entry point: a record with Tutorial 0 is seeded from GameConfiguration,
 * saved and then loaded, while any other record is just loaded. Loading, done by
 * GetPlayerSaveData, pairs each saved hero or item row with its master template and overlays the
 * saved level, count and equip values. Later changes through AddNewItems or UpdateMainHero update
 * the in-memory collections and are saved through PlayerManager.
 */
using solrezo.Character;
using solrezo.DataManager;
using solrezo.Items;
using System.Collections.Generic;
using System.Linq;



namespace solrezo.model
{
    public class PlayerModel
    {

        /// <summary>
        /// Rebuilt by GetPlayerSaveData from the saved hero rows; GetDataStartGame fills it from
        /// the full master list instead.
        /// </summary>
        public ListCharacter listMainCharacter { get; set; }
        public ListCharacter listSupportCharacter { get; set; }

        /// <summary>
        /// The four item lists are replaced by GetPlayerSaveData, and AddNewItems appends to them
        /// by ItemType, so they have to be built before any item is added.
        /// </summary>
        public ListItemModel listItemWeapontModel { get; set; }
        public ListItemModel listItemArmorModel { get; set; }
        public ListItemModel listItemArtifactModel { get; set; }
        public ListItemModel listItemMaterialModel { get; set; }

        /// <summary>
        /// GetPlayerSaveData turns a null result from PlayerManager into an empty list, which
        /// GetCraftDBModel relies on when it loops.
        /// </summary>
        public List<CraftDBModel> listCraftModel { get; set; }

        public PlayerDataModel _playerdata = new PlayerDataModel();

        /// <summary>
        /// Hero rows are keyed by charID, while listAllItemsDB is keyed by counterID, so several
        /// rows can share one item id; GetItemModelWithID chooses among them.
        /// </summary>
        public Dictionary<int, MainHeroesDBModel> listMainHeroesDB = new Dictionary<int, MainHeroesDBModel>();
        public Dictionary<int, AllyHeroesDBModel> listAllyHeroesDB = new Dictionary<int, AllyHeroesDBModel>();
        public Dictionary<int, ItemsDBModel> listAllItemsDB = new Dictionary<int, ItemsDBModel>();

        public List<PlayerQuestData> QuestData = new List<PlayerQuestData>();
        public List<string> QuestClaimedData = new List<string>();


        public HeroData _mainHeroData = new HeroData();

        /// <summary>
        /// Next counterID for new item rows: GetListItemTest raises it once per item, and
        /// AddNewItems resets it to the row count plus one, so with 12 rows the next row gets 13.
        /// </summary>
        private int temdCounterItem;

        /// <summary>
        /// Loads the player and, on a new profile, first writes starting values; GameDataManager's
        /// master lists must be ready, since GetPlayerSaveData reads them.
        /// </summary>
        public void GetPlayerData(GameConfiguration gameConfig)
        {
            _playerdata = solrezo.DataManager.PlayerManager.GetInstance().GetSavePlayerDataModel();
            // Tutorial 0 marks a profile never set up, so coins, diamonds, stamina, level and VIP
            // level come from the game configuration and progress restarts at zone 1, stage 0.
            if (_playerdata.Tutorial == 0)
            {
                _playerdata.money = gameConfig.initialCoins;
                _playerdata.diamond = gameConfig.initialDiamond;
                _playerdata.stamina = gameConfig.initialEnergy;
                _playerdata.level = gameConfig.initialLevel;
                _playerdata.vipLevel = gameConfig.initialViplevel;
                _playerdata.id = 1;
                _playerdata.mainHero = 1;
                _playerdata.loginDay = 1;
                _playerdata.zoneID = 1;
                _playerdata.stageID = 0;
                _playerdata.Quest = "";
                _playerdata.DailyQuest = "";
                _playerdata.lastTimePlay = solrezo.DataManager.PlayerManager.GetInstance().GetCurrentDate();

                // The flag reaches disk through PlayerPrefs.Save below, after the record and lists
                // are in place.
                UnityEngine.PlayerPrefs.SetInt("firstOpenApp", 1);


                // Quests and allies are reset so a fresh profile starts without leftover progress.
                solrezo.DataManager.PlayerManager.GetInstance().ResetQuestAsNew();
                solrezo.DataManager.PlayerManager.GetInstance().ResetAllyDataAsNew();

                // SavePlayerData takes no argument, so PlayerManager must hold the new record
                // before it saves.
                solrezo.DataManager.PlayerManager.GetInstance().SetPlayerData(_playerdata);
                SavePlayerData();
                listCraftModel = new List<CraftDBModel>();

                GetPlayerSaveData();

                UnityEngine.PlayerPrefs.Save();

                // Returning here keeps the reload path below from running a second time.
                return;
            }
            // Existing profile: the stored record is read again and handed back to PlayerManager
            // before the lists are rebuilt.
            _playerdata = solrezo.DataManager.PlayerManager.GetInstance().GetSavePlayerDataModel();
            solrezo.DataManager.PlayerManager.GetInstance().SetPlayerData(_playerdata);


            GetPlayerSaveData();


        }

        /// <summary>
        /// Saves whatever record PlayerManager currently holds, not _playerdata directly.
        /// </summary>
        public void SavePlayerData()
        {
            solrezo.DataManager.PlayerManager.GetInstance().SavePlayerData();
        }

        /// <summary>
        /// Rebuilds the in-memory hero and item lists from saved rows; each call starts new lists,
        /// so calling it twice does not duplicate entries.
        /// </summary>
        public void GetPlayerSaveData()
        {
            listCraftModel = solrezo.DataManager.PlayerManager.GetInstance().GetListCraft();
            if (listCraftModel == null)
            {
                listCraftModel = new List<CraftDBModel>();
            }
            listAllyHeroesDB = solrezo.DataManager.PlayerManager.GetInstance().GetListAllyHeroes();
            listMainHeroesDB = solrezo.DataManager.PlayerManager.GetInstance().GetListMainHeroes();
            listMainCharacter = new ListCharacter();
            // Each saved hero is matched to the master template with the same charID; a saved hero
            // with no template adds nothing.
            foreach (int item in listMainHeroesDB.Keys)
            {
                MainHeroesDBModel _herodb = listMainHeroesDB[item];
                for (int i = 0; i < solrezo.DataManager.GameDataManager.GetInstance().GetListMainCharacter().listCharacters.Count; i++)
                {
                    CharacterModel _hero = solrezo.DataManager.GameDataManager.GetInstance().GetListMainCharacter().listCharacters[i];
                    // The equip flag is written on the master templates themselves, for each one
                    // visited before a match ends the loop, and is true only for the template of
                    // _playerdata.mainHero.
                    if (_hero.charID == _playerdata.mainHero)
                    {
                        _hero.equip = true;
                    }
                    else
                    {
                        _hero.equip = false;
                    }
                    if (_hero.charID == _herodb.charID)
                    {
                        // The copy, not the template, takes the saved level and evolution level,
                        // and GetListSkill applies the saved skill data to it.
                        CharacterModel _herocopy = new CharacterModel();
                        _herocopy.CopyDataFromOtherChar(_hero);
                        _herocopy.level = _herodb.level;
                        _herocopy.evolutionLevel = _herodb.evolutionLevel;
                        _herodb.GetListSkill(_herocopy);
                        listMainCharacter.AddNewCharacterModel(_herocopy);
                        break;
                    }

                }
            }

            listAllItemsDB = solrezo.DataManager.PlayerManager.GetInstance().GetListItemsDB();
            listItemWeapontModel = new ListItemModel();
            listItemArmorModel = new ListItemModel();
            listItemArtifactModel = new ListItemModel();
            listItemMaterialModel = new ListItemModel();

            // Rows go to a category by item id: below 201 weapon, 201 to 400 armor, 401 to 600
            // artifact, 601 to 1000 material; id 450 lands in artifacts, and ids of 1001 or more
            // get no model.
            foreach (int item in listAllItemsDB.Keys)
            {
                ItemsDBModel allitemDB = listAllItemsDB[item];
                if (allitemDB.id < 201)
                {
                    for (int i = 0; i < solrezo.DataManager.GameDataManager.GetInstance().GetlisItemWeaponModel().listItemModel.Count; i++)
                    {
                        ItemModel _item = solrezo.DataManager.GameDataManager.GetInstance().GetlisItemWeaponModel().listItemModel[i];
                        if (_item.itemID == allitemDB.id)
                        {
                            // The clone receives the saved level, count, equip and counterID, and
                            // the row's _itemModel points at it, so a row from listAllItemsDB and
                            // its entry in the category list are one object.
                            ItemModel _itemcopy = new ItemModel();
                            _itemcopy = ObjectCopier.Clone(_item);
                            _itemcopy.level = allitemDB.level;
                            _itemcopy.numb = allitemDB.numb;
                            _itemcopy.equip = allitemDB.equip;
                            _itemcopy.counterID = allitemDB.counterID;
                            this.listItemWeapontModel.listItemModel.Add(_itemcopy);
                            allitemDB._itemModel = _itemcopy;
                        }
                    }
                }
                if (allitemDB.id >= 201 && allitemDB.id < 401)
                {
                    for (int i = 0; i < solrezo.DataManager.GameDataManager.GetInstance().GetlisItemArmorModel().listItemModel.Count; i++)
                    {
                        ItemModel _item = solrezo.DataManager.GameDataManager.GetInstance().GetlisItemArmorModel().listItemModel[i];
                        if (_item.itemID == allitemDB.id)
                        {
                            ItemModel _itemcopy = new ItemModel();
                            _itemcopy = ObjectCopier.Clone(_item);
                            _itemcopy.level = allitemDB.level;
                            _itemcopy.numb = allitemDB.numb;
                            _itemcopy.equip = allitemDB.equip;
                            _itemcopy.counterID = allitemDB.counterID;
                            this.listItemArmorModel.listItemModel.Add(_itemcopy);
                            allitemDB._itemModel = _itemcopy;
                        }
                    }
                }
                if (allitemDB.id >= 401 && allitemDB.id < 601)
                {
                    for (int i = 0; i < solrezo.DataManager.GameDataManager.GetInstance().GetlisItemArtifactModel().listItemModel.Count; i++)
                    {
                        ItemModel _item = solrezo.DataManager.GameDataManager.GetInstance().GetlisItemArtifactModel().listItemModel[i];
                        if (_item.itemID == allitemDB.id)
                        {
                            ItemModel _itemcopy = new ItemModel();
                            _itemcopy = ObjectCopier.Clone(_item);
                            _itemcopy.level = allitemDB.level;
                            _itemcopy.numb = allitemDB.numb;
                            _itemcopy.equip = allitemDB.equip;
                            _itemcopy.counterID = allitemDB.counterID;
                            this.listItemArtifactModel.listItemModel.Add(_itemcopy);
                            allitemDB._itemModel = _itemcopy;
                        }
                    }
                }
                if (allitemDB.id >= 601 && allitemDB.id < 1001)
                {
                    for (int i = 0; i < solrezo.DataManager.GameDataManager.GetInstance().GetlisItemMaterialModel().listItemModel.Count; i++)
                    {
                        ItemModel _item = solrezo.DataManager.GameDataManager.GetInstance().GetlisItemMaterialModel().listItemModel[i];
                        if (_item.itemID == allitemDB.id)
                        {
                            ItemModel _itemcopy = new ItemModel();
                            _itemcopy = ObjectCopier.Clone(_item);
                            _itemcopy.level = allitemDB.level;
                            _itemcopy.numb = allitemDB.numb;
                            _itemcopy.equip = allitemDB.equip;
                            _itemcopy.counterID = allitemDB.counterID;
                            this.listItemMaterialModel.listItemModel.Add(_itemcopy);
                            allitemDB._itemModel = _itemcopy;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets up a new game: copies the master hero list, then saves a starter row for the hero
        /// with charID 1 at level 1 with every skill at 1 and no equipment; support characters
        /// start empty.
        /// </summary>
        public void GetDataStartGame()
        {
            ListCharacter _listMasterCharacter = solrezo.DataManager.GameDataManager.GetInstance().GetListMainCharacter();
            listMainCharacter = new ListCharacter();
            listMainCharacter.CopyDataFromOther(_listMasterCharacter);
            for (int i = 0; i < listMainCharacter.listCharacters.Count; i++)
            {
                CharacterModel _item = listMainCharacter.listCharacters[i];
                if (_item.charID == 1)
                {
                    MainHeroesDBModel _herodb = new MainHeroesDBModel();
                    _herodb.charID = _item.charID;
                    _herodb.level = 1;
                    _herodb.evolutionLevel = 1;
                    _herodb.skill1Level = 1;
                    _herodb.skill2Level = 1;
                    _herodb.skill3Level = 1;
                    _herodb.itemArmor = 0;
                    _herodb.itemWeapon = 0;
                    _herodb.itemArtifact = 0;
                    _herodb.SetListSkill(_item);
                    // GetPlayerSaveData later replaces this dictionary with PlayerManager's, so
                    // the starter hero carries over only through the row saved next.
                    listMainHeroesDB[_herodb.charID] = _herodb;
                    solrezo.DataManager.PlayerManager.GetInstance().SaveMainHeroes(_herodb);

                }
            }


            listSupportCharacter = new ListCharacter();


        }

        /// <summary>
        /// Points the four category lists at GameDataManager's master lists themselves and gives
        /// the player one saved row for each master item.
        /// </summary>
        private void TestAllItem()
        {
            listItemWeapontModel = solrezo.DataManager.GameDataManager.GetInstance().GetlisItemWeaponModel();

            GetListItemTest(listItemWeapontModel);
            listItemArmorModel = solrezo.DataManager.GameDataManager.GetInstance().GetlisItemArmorModel();
            GetListItemTest(listItemArmorModel);
            listItemArtifactModel = solrezo.DataManager.GameDataManager.GetInstance().GetlisItemArtifactModel();
            GetListItemTest(listItemArtifactModel);
            listItemMaterialModel = solrezo.DataManager.GameDataManager.GetInstance().GetlisItemMaterialModel();
            GetListItemTest(listItemMaterialModel);
        }

        /// <summary>
        /// counterID keeps rising across calls, so with 10 weapons the first armor row gets 11 when
        /// the counter starts at 0; materials get a count of 20, others 1, and count and counterID
        /// are also written onto the master ItemModel.
        /// </summary>
        private void GetListItemTest(ListItemModel _listItem)
        {
            for (int i = 0; i < _listItem.listItemModel.Count; i++)
            {
                temdCounterItem++;
                ItemModel _item = _listItem.listItemModel[i];
                ItemsDBModel _itemDB = new ItemsDBModel();

                _itemDB.counterID = temdCounterItem;
                _itemDB.id = _item.itemID;
                _itemDB.level = 1;
                _itemDB.numb = 1;
                if (_item.itemType == ItemType.Material)
                {
                    _itemDB.numb = 20;
                }
                _itemDB.equip = 0;
                _item.numb = _itemDB.numb;
                _item.counterID = temdCounterItem;
                listAllItemsDB[_itemDB.counterID] = _itemDB;
                solrezo.DataManager.PlayerManager.GetInstance().SaveItems(_itemDB);
                _itemDB._itemModel = _item;
            }
        }
        /// <summary>
        /// Syncs only the hero's level into its saved row and saves it; the dictionary indexer
        /// throws KeyNotFoundException when no row exists for that charID.
        /// </summary>
        public void UpdateMainHero(CharacterModel _hero)
        {
            MainHeroesDBModel _herodb = listMainHeroesDB[_hero.charID];
            _herodb.level = _hero.level;
            solrezo.DataManager.PlayerManager.GetInstance().SaveMainHeroes(_herodb);
        }

        /// <summary>
        /// Adds one copy of an item at level 1, count 1, unequipped, saves the row and appends the
        /// copy to the list matching its ItemType; a type outside the four cases is saved but joins
        /// no list.
        /// </summary>
        public void AddNewItems(ItemModel _copyItems)
        {
            temdCounterItem = listAllItemsDB.Count;
            temdCounterItem++;
            ItemModel _newItem = new ItemModel();
            _newItem = ObjectCopier.Clone(_copyItems);
            ItemsDBModel _itemDb = new ItemsDBModel();
            _itemDb.counterID = temdCounterItem;
            _itemDb.id = _newItem.itemID;
            _itemDb.level = 1;
            _itemDb.numb = 1;
            _itemDb.equip = 0;
            _newItem.numb = 1;
            _newItem.counterID = temdCounterItem;
            _newItem.level = 1;
            listAllItemsDB[_itemDb.counterID] = _itemDb;
            _itemDb._itemModel = _newItem;

            solrezo.DataManager.PlayerManager.GetInstance().SaveItems(_itemDb);
            switch (_newItem.itemType)
            {
                case ItemType.Weapon:
                    this.listItemWeapontModel.listItemModel.Add(_newItem);
                    break;
                case ItemType.Armor:
                    this.listItemArmorModel.listItemModel.Add(_newItem);
                    break;
                case ItemType.Artifact:
                    this.listItemArtifactModel.listItemModel.Add(_newItem);
                    break;
                case ItemType.Material:
                    this.listItemMaterialModel.listItemModel.Add(_newItem);
                    break;

            }
        }

        /// <summary>
        /// Same as the overload above, except the count is itemCount and the saved row is returned.
        /// </summary>
        public ItemsDBModel AddNewItems(ItemModel _copyItems, int itemCount)
        {
            
            temdCounterItem = listAllItemsDB.Count;
            temdCounterItem++;
            ItemModel _newItem = new ItemModel();
            _newItem = ObjectCopier.Clone(_copyItems);
            ItemsDBModel _itemDb = new ItemsDBModel();
            _itemDb.counterID = temdCounterItem;
            _itemDb.id = _newItem.itemID;
            _itemDb.level = 1;
            _itemDb.numb = itemCount;
            _itemDb.equip = 0;
            _newItem.numb = itemCount;
            _newItem.counterID = temdCounterItem;
            _newItem.level = 1;
            listAllItemsDB[_itemDb.counterID] = _itemDb;
            _itemDb._itemModel = _newItem;

            solrezo.DataManager.PlayerManager.GetInstance().SaveItems(_itemDb);
            switch (_newItem.itemType)
            {
                case ItemType.Weapon:
                    this.listItemWeapontModel.listItemModel.Add(_newItem);
                    break;
                case ItemType.Armor:
                    this.listItemArmorModel.listItemModel.Add(_newItem);
                    break;
                case ItemType.Artifact:
                    this.listItemArtifactModel.listItemModel.Add(_newItem);
                    break;
                case ItemType.Material:
                    this.listItemMaterialModel.listItemModel.Add(_newItem);
                    break;

            }
            return _itemDb;
        }

        /// <summary>
        /// Finds the player's row for a master item id by scanning every row, since rows are keyed
        /// by counterID.
        /// </summary>
        public ItemsDBModel GetItemModelWithID(int itemID)
        {
            List<ItemsDBModel> listitems = new List<ItemsDBModel>();

            foreach (int item in listAllItemsDB.Keys)
            {
                if (listAllItemsDB[item].id == itemID)
                {
                    listitems.Add(listAllItemsDB[item]);
                }
            }
            // No matching row gives null; a single match is returned whether or not it is
            // equipped.
            if (listitems.Count == 1)
            {
                return listitems[0];
            }
            else if (listitems.Count > 1)
            {
                // Sorting by level means the loop replaces an equipped first pick with the first
                // row that is not equipped, or an unequipped one with another row of its level.
                listitems = listitems.OrderBy((o) => o.level).ToList();
                // Example: rows at level 2 equipped, level 3 unequipped and level 3 unequipped
                // give the last level-3 row.
                ItemsDBModel _item = listitems[0];
                for (int i = 1; i < listitems.Count; i++)
                {
                    ItemsDBModel item = listitems[i];
                    // If every copy is equipped, the lowest-level one is still returned.
                    if (item.equip == 0 && (_item.equip != 0 || item.level <= _item.level))
                    {
                        _item = item;
                    }
                }
                return _item;
            }
            return null;
        }

        /// <summary>
        /// Linear search returning the first row with this craftID, or null; listCraftModel must
        /// already be set by GetPlayerData or GetPlayerSaveData.
        /// </summary>
        public CraftDBModel GetCraftDBModel(int craftID)
        {
            for (int i = 0; i < listCraftModel.Count; i++)
            {
                if (listCraftModel[i].craftID == craftID)
                {
                    return listCraftModel[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Order matters: saved data is cleared, the starter hero is saved, then all lists are
        /// rebuilt from storage; rebuilding first would leave listMainCharacter as the full master
        /// copy GetDataStartGame makes.
        /// </summary>
        public void ResetData()
        {
            solrezo.DataManager.PlayerManager.GetInstance().ResetData();
          
            GetDataStartGame();
            GetPlayerSaveData();

        }
    }
}
