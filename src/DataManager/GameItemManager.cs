/*
 * Grants rewards to the player and removes sold items, always working on the in-memory player data
 * held by GameDataManager and saving each changed record through PlayerManager. GameItemManager is
 * a lazily created singleton with no per-claim state. Treasure, black-market and quest rewards
 * each enter through their own method: black-market claims go to the public ClaimBonusItem, and
 * quest rewards go to a private overload that takes an explicit amount. Stackable materials add to
 * an existing count, while other item kinds gain a new entry. Flags on GameNotifiManager and
 * reloads of live UI singletons let screens pick up the change.
 */
using solrezo;
using solrezo.Character;
using solrezo.DataManager;
using solrezo.model;
using UnityEngine;
using solrezo.BaseController;
using solrezo.Items;
using Solrezo.DK.UI;

namespace solrezo.DataManager
{
    public class GameItemManager
    {
        /// <summary>
        /// Builds the instance on first call and copies PlayerManager's data service into it, so
        /// PlayerManager.GetInstance must already work at that point.
        /// </summary>
        public static GameItemManager GetInstance() {
            if (_instance == null) {
                _instance = new GameItemManager();
                _instance.ds = PlayerManager.GetInstance().ds;
            }
            return _instance;
        }
        private static GameItemManager _instance;
        /// <summary>
        /// Data service taken from PlayerManager when the singleton is created.
        /// </summary>
        DataService ds;

        /// <summary>
        /// Acts only when the material id exists in the item catalog; an unknown id is ignored with
        /// no log and no change.
        /// </summary>
        public void ClaimItem(BonusMaterial _bonusMaterial) {
            if (GameDataManager.GetInstance().GetItemWithId(_bonusMaterial.materialId) != null) {

                ItemsDBModel itemDb = GameDataManager.GetInstance().playerData.GetItemModelWithID(_bonusMaterial.materialId);
                ItemModel itemModel = GameDataManager.GetInstance().GetItemWithId(_bonusMaterial.materialId);
                // When the player has no record yet, AddNewItems creates one holding the bonus
                // count, and the method returns at once, so SaveItems is never called on this
                // path.
                if (itemDb == null) {

                    itemDb = GameDataManager.GetInstance().playerData.AddNewItems(itemModel, _bonusMaterial.numbMaterial);
                    return;
                }
             
                // Materials stack on the existing record, e.g. owning 5 and claiming 3 leaves numb
                // at 8.
                if (itemModel.itemType == ItemType.Material) {
                
                    itemDb.numb += _bonusMaterial.numbMaterial;

                    // Saves the record first, then mirrors the new count into the linked item
                    // model, so UI code reading that model sees the same number as the saved
                    // record.
                    PlayerManager.GetInstance().SaveItems(itemDb);
                    itemDb._itemModel.numb = itemDb.numb;
                } else {
                    
                    // Owned non-material items are not stacked: another copy is added as its own
                    // entry through the overload without a count, and numbMaterial plays no part
                    // here.
                    GameDataManager.GetInstance().playerData.AddNewItems(itemModel);
                }
            }
        }

        /// <summary>
        /// Uses the treasure's own numb as the amount for every reward kind, not the count stored
        /// on its BonusItems.
        /// </summary>
        public void ClaimTreasureItem(TreasureItemModel _treasureItem) {
            BonusItems _item = _treasureItem.items;
            PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
            // An itemID of -1 marks raid tickets rather than a catalog entry, e.g. numb 2 adds two
            // tickets to the player data, which is saved before returning.
            if (_item.itemID == -1) {
                player.raidTicket += _treasureItem.numb;
                PlayerManager.GetInstance().SavePlayerData();
               
                return;
            }
             
            // Equipment and materials follow the same new-record, stack-or-add rule as ClaimItem,
            // and afterwards set changeItem so item screens refresh.
            switch (_item.bonusItemTypes) {
                case BonusItems.BonusItemType.ItemWeapon:
                case BonusItems.BonusItemType.ItemArmor:
                case BonusItems.BonusItemType.ItemArtifact:
                case BonusItems.BonusItemType.Material: {
                        ItemModel itemModel = GameDataManager.GetInstance().GetItemWithId(_item.itemID);

                        ItemsDBModel itemDb = GameDataManager.GetInstance().playerData.GetItemModelWithID(_item.itemID);
                        ItemModel itemM = GameDataManager.GetInstance().GetItemWithId(_item.itemID);
                        if (itemDb == null) {

                            itemDb = GameDataManager.GetInstance().playerData.AddNewItems(itemM, _treasureItem.numb);
                        } else if (itemM.itemType == ItemType.Material) {

                            itemDb.numb += _treasureItem.numb;

                            PlayerManager.GetInstance().SaveItems(itemDb);
                            itemDb._itemModel.numb = itemDb.numb;
                        } else {

                            GameDataManager.GetInstance().playerData.AddNewItems(itemM);
                        }
                        GameNotifiManager.GetInstance().changeItem = true;
                    }
                    break;
                // Unlocking an owned hero does nothing; see UnlockMainHero.
                case BonusItems.BonusItemType.MainHero: {
                        UnlockMainHero(_item.itemID);
                   }
                    break;
                // An ally the player already owns is skipped with no compensation, so claiming a
                // duplicate leaves the data untouched.
                case BonusItems.BonusItemType.AllyHero: {
                        if (!GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(_item.itemID)) {
                            AllyHeroesDBModel allyHeroDb = new AllyHeroesDBModel {
                                charID = _item.itemID,
                                level = 1,
                                items = "",
                                skillLevel = "1"
                            };
                            // Only the GameDataManager dictionary is updated on this path;
                            // PlayerManager.listAlliesHeroes is not touched here, unlike the
                            // public ClaimBonusItem.
                            GameDataManager.GetInstance().playerData.listAllyHeroesDB[_item.itemID] = allyHeroDb;
                            PlayerManager.GetInstance().SaveAllyHeroes(allyHeroDb);
                            GameNotifiManager.GetInstance().changeAllies = true;
                        }
                    }
                    break;
                // An unknown recipe id logs an error and returns before anything is granted or
                // saved.
                case BonusItems.BonusItemType.Recipe: {
                        CraftModel craftM = CraftManager.GetInstance().GetCraftModelByID(_item.itemID);
                        if (craftM == null) {
                            Debug.LogError("===> null: " + _item.itemID);
                            return;
                        }
                        CraftDBModel craftDb = GameDataManager.GetInstance().playerData.GetCraftDBModel(craftM.craftId);

                        // The runtime CraftModel count and the saved CraftDBModel count are both
                        // raised. A new record starts directly at numb, e.g. claiming 3 of an
                        // unowned recipe gives craftNumb 3.
                        craftM.numbCraft += _treasureItem.numb;
                        if (craftDb == null) {
                            craftDb = new CraftDBModel();
                            craftDb.craftID = craftM.craftId;
                            craftDb.id = craftM.craftId;
                            craftDb.craftNumb = _treasureItem.numb;

                            GameDataManager.GetInstance().playerData.listCraftModel.Add(craftDb);
                        } else
                            craftDb.craftNumb += _treasureItem.numb;
                        // The flag is set before SaveCraft runs, and the record is saved on both
                        // the new and the existing path.
                        GameNotifiManager.GetInstance().changeItemRecipe = true;
                        PlayerManager.GetInstance().SaveCraft(craftDb);
                    }
                    break;
            }
        }

        /// <summary>
        /// Uses items.numbItems as the amount, so a -1 ticket entry with numbItems 5 adds five raid
        /// tickets.
        /// </summary>
        public void ClaimBlackMarketItem(BlackMarketItemModel _itemBlackMarket) {
            BonusItems _item = _itemBlackMarket.items;
            PlayerDataModel player = GameDataManager.GetInstance().playerData._playerdata;
            if (_item.itemID == -1) {
                player.raidTicket += _itemBlackMarket.items.numbItems;
                PlayerManager.GetInstance().SavePlayerData();
               
                return;
            }

            // Every other reward goes through the public ClaimBonusItem with popups shown.
            ClaimBonusItem(_item, true);
        }
       

        /// <summary>
        /// The amount always comes from _item.numbItems; show only controls whether reward popups
        /// or detail views open, and the data changes happen either way.
        /// </summary>
        public void ClaimBonusItem(BonusItems _item, bool show = true) {
            switch (_item.bonusItemTypes) {
                case BonusItems.BonusItemType.ItemArmor:
                case BonusItems.BonusItemType.ItemWeapon:
                case BonusItems.BonusItemType.ItemArtifact:
                case BonusItems.BonusItemType.Material:
                    ItemModel itemModel = GameDataManager.GetInstance().GetItemWithId(_item.itemID);

                    ItemsDBModel itemDb = GameDataManager.GetInstance().playerData.GetItemModelWithID(_item.itemID);
                    ItemModel itemM = GameDataManager.GetInstance().GetItemWithId(_item.itemID);
                    if (itemDb == null) {

                        itemDb = GameDataManager.GetInstance().playerData.AddNewItems(itemM, _item.numbItems);
                    } else if (itemM.itemType == ItemType.Material) {

                        itemDb.numb += _item.numbItems;

                        PlayerManager.GetInstance().SaveItems(itemDb);
                        itemDb._itemModel.numb = itemDb.numb;
                    } else {

                        GameDataManager.GetInstance().playerData.AddNewItems(itemM);
                    }
                    // The craft-reward popup opens only when a GamePopupController instance exists
                    // and show is true.
                    if (GamePopupController.GetInstance() != null && show)
                        GamePopupController.GetInstance().ShowPopupCraftReward(itemModel, true);
                    break;
                case BonusItems.BonusItemType.MainHero: {
                        UnlockMainHero(_item.itemID);
                    }
                    break;
                // A new ally goes into both the GameDataManager dictionary and
                // PlayerManager.listAlliesHeroes, and those two collections must stay in step.
                case BonusItems.BonusItemType.AllyHero: {
                        if (!GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(_item.itemID)) {
                            AllyHeroesDBModel allyHeroDb = new AllyHeroesDBModel {
                                charID = _item.itemID,
                                level = 1,
                                items = "",
                                skillLevel = "1"
                            };
                            GameDataManager.GetInstance().playerData.listAllyHeroesDB[_item.itemID] = allyHeroDb;

                            PlayerManager.GetInstance().listAlliesHeroes.Add(_item.itemID, allyHeroDb);

                            PlayerManager.GetInstance().SaveAllyHeroes(allyHeroDb);
                        }

                        // The list reload and the ally popup run even when the ally was already
                        // owned, so the player still sees the reward.
                        if (SingletonClass<ListAlliesUI>.Instance != null)
                            SingletonClass<ListAlliesUI>.Instance.ReloadListAllies();
                        CharacterModel _allie = GameDataManager.GetInstance().GetAlliesHeroWithID(_item.itemID);
                        if (show)
                            GamePopupController.GetInstance().ShowPopupAlliesReward(_allie, true);
                    }
                    break;
                // A new recipe record starts at 0 and is then raised like an existing one, so the
                // result matches ClaimTreasureItem, e.g. 0 + 2 gives 2.
                case BonusItems.BonusItemType.Recipe: {
                        CraftModel craftM = CraftManager.GetInstance().GetCraftModelByID(_item.itemID);
                        CraftDBModel craftDb = GameDataManager.GetInstance().playerData.GetCraftDBModel(craftM.craftId);
                        if (craftDb == null) {
                            craftDb = new CraftDBModel();
                            craftDb.craftID = craftM.craftId;
                            craftDb.id = craftM.craftId;
                            craftDb.craftNumb = 0;
                            GameDataManager.GetInstance().playerData.listCraftModel.Add(craftDb);
                        }
                        craftM.numbCraft += _item.numbItems;
                        craftDb.craftNumb += _item.numbItems;
                        PlayerManager.GetInstance().SaveCraft(craftDb);
                        GameNotifiManager.GetInstance().changeItemRecipe = true;
                        if (show)
                            MainController.GetInstance().ShowPopupItemDetail(_item);
                    }
                    break;
                // Opening the box and granting its contents is left to MainController with the
                // claimed count; nothing is saved here.
                case BonusItems.BonusItemType.LootBox: {
                        TreaSureModel treasureM = LootBoxManager.GetInstance().GetTreaSureModelWithID(_item.itemID);
                        MainController.GetInstance().OpenLootBox(treasureM, _item.numbItems);
                    }
                    break;
                // Coins are credited with the in-game destination and saved, and the player HUD is
                // refreshed only when a PlayerController instance exists.
                case BonusItems.BonusItemType.Coins: {
                        GameDataManager.GetInstance().playerData._playerdata.IncreaseMoney(_item.numbItems,CurrencyDestination.Ingame);
                        PlayerManager.GetInstance().SavePlayerData();
                        if (SingletonClass<PlayerController>.Instance != null)
                            SingletonClass<PlayerController>.Instance.UpdatePlayerData();
                    }
                    break;
                // Same as coins, but raises the diamond balance.
                case BonusItems.BonusItemType.Gem: {
                        GameDataManager.GetInstance().playerData._playerdata.IncreaseDiamond(_item.numbItems, CurrencyDestination.Ingame);
                        PlayerManager.GetInstance().SavePlayerData();
                        if (SingletonClass<PlayerController>.Instance != null)
                            SingletonClass<PlayerController>.Instance.UpdatePlayerData();
                       
                    }
                    break;
            }
        }

        /// <summary>
        /// Quest overload: the amount comes from the caller rather than item.numbItems, no popups
        /// open, and no item flag is set, while recipes still set changeItemRecipe.
        /// </summary>
        private void ClaimBonusItem(BonusItems item, int amount) {
            switch (item.bonusItemTypes) {
                case BonusItems.BonusItemType.ItemArmor:
                case BonusItems.BonusItemType.ItemWeapon:
                case BonusItems.BonusItemType.ItemArtifact:
                case BonusItems.BonusItemType.Material:

                    ItemsDBModel itemDb = GameDataManager.GetInstance().playerData.GetItemModelWithID(item.itemID);
                    ItemModel itemM = GameDataManager.GetInstance().GetItemWithId(item.itemID);
                    if (itemDb == null) {

                        // A missing record is created with the given amount, e.g. a first claim of
                        // 4 iron creates a record holding 4.
                        itemDb = GameDataManager.GetInstance().playerData.AddNewItems(itemM, amount);
                    } else if (itemM.itemType == ItemType.Material) {

                        itemDb.numb += amount;

                        PlayerManager.GetInstance().SaveItems(itemDb);
                        itemDb._itemModel.numb = itemDb.numb;
                    } else {

                        GameDataManager.GetInstance().playerData.AddNewItems(itemM);
                    }
                   
                    break;
                case BonusItems.BonusItemType.MainHero: {
                        UnlockMainHero(item.itemID);
                    }
                    break;
                // Duplicates are skipped as in the other ally paths; only GameDataManager's
                // dictionary gains the new record, and the list UI reloads when it is open.
                case BonusItems.BonusItemType.AllyHero: {
                        if (!GameDataManager.GetInstance().playerData.listAllyHeroesDB.ContainsKey(item.itemID)) {
                            AllyHeroesDBModel allyHeroDb = new AllyHeroesDBModel {
                                charID = item.itemID,
                                level = 1,
                                items = "",
                                skillLevel = "1"
                            };
                            GameDataManager.GetInstance().playerData.listAllyHeroesDB[item.itemID] = allyHeroDb;
                            PlayerManager.GetInstance().SaveAllyHeroes(allyHeroDb);
                        }
                        if (SingletonClass<ListAlliesUI>.Instance != null)
                            SingletonClass<ListAlliesUI>.Instance.ReloadListAllies();
                    }
                    break;
                case BonusItems.BonusItemType.Recipe: {
                        CraftModel craftM = CraftManager.GetInstance().GetCraftModelByID(item.itemID);
                        CraftDBModel craftDb = GameDataManager.GetInstance().playerData.GetCraftDBModel(craftM.craftId);
                        if (craftDb == null) {
                            craftDb = new CraftDBModel();
                            craftDb.craftID = craftM.craftId;
                            craftDb.id = craftM.craftId;
                            craftDb.craftNumb = 0;
                            GameDataManager.GetInstance().playerData.listCraftModel.Add(craftDb);
                        }
                        craftM.numbCraft += amount;
                        craftDb.craftNumb += amount;
                        PlayerManager.GetInstance().SaveCraft(craftDb);
                        GameNotifiManager.GetInstance().changeItemRecipe = true;
                    }
                    break;
                case BonusItems.BonusItemType.LootBox: {
                        TreaSureModel treasureM = LootBoxManager.GetInstance().GetTreaSureModelWithID(item.itemID);
                        // Loot boxes are opened by MainController with the quest amount, the same
                        // way as in the public overload.
                        MainController.GetInstance().OpenLootBox(treasureM, amount);
                    }
                    break;
                case BonusItems.BonusItemType.Coins: {
                        // Currency is credited with the in-game destination and saved, and the HUD
                        // updates when a PlayerController instance exists.
                        GameDataManager.GetInstance().playerData._playerdata.IncreaseMoney(amount,CurrencyDestination.Ingame);
                        PlayerManager.GetInstance().SavePlayerData();
                        if (SingletonClass<PlayerController>.Instance != null)
                            SingletonClass<PlayerController>.Instance.UpdatePlayerData();
                    }
                    break;
                case BonusItems.BonusItemType.Gem: {
                        GameDataManager.GetInstance().playerData._playerdata.IncreaseDiamond(amount, CurrencyDestination.Ingame);
                        PlayerManager.GetInstance().SavePlayerData();
                        if (SingletonClass<PlayerController>.Instance != null)
                            SingletonClass<PlayerController>.Instance.UpdatePlayerData();
                    }
                    break;
            }
        }

        /// <summary>
        /// Grants every reward of the quest with that entry's numb before the claim is recorded, so
        /// a quest with coin and gem entries credits both currencies first.
        /// </summary>
        public void ClaimQuestReward(bool isDaily, QuestTypeModel quest, int parentQuestId, System.Action action = null) {
            for (int i=0;i < quest.RewardItems.Count;i++) {
                ClaimBonusItem(quest.RewardItems[i].items, quest.RewardItems[i].numb);
            }

            // Daily and regular claims go to separate lists, each keyed by the parent quest id and
            // this quest's id.
            if (isDaily) {
                PlayerManager.GetInstance().AddDailyQuestClaimList(parentQuestId, quest.Id);
            } else {
                PlayerManager.GetInstance().AddQuestClaimList(parentQuestId, quest.Id);
            }
            // The callback runs after the claim is recorded, and the collect sound plays last.
            action?.Invoke();
            SoundManager.GetInstance().PlaySound(SoundManager.CollectReward, 1f);
        }

        /// <summary>
        /// Does something only when PlayerManager has no record for the hero; an owned hero is left
        /// as is.
        /// </summary>
        public void UnlockMainHero(int mainHeroID) {
            MainHeroesDBModel heroDB = PlayerManager.GetInstance().GetMainHeroWithID(mainHeroID);
            CharacterModel _char = GameDataManager.GetInstance().GetMainHeroWithId(mainHeroID);
            if (heroDB == null) {
                // A new hero starts at level 1, evolution 1, with all three skills at 1 and 0 in
                // every equipment slot.
                heroDB = new MainHeroesDBModel {
                    charID = mainHeroID,
                    level = 1,
                    evolutionLevel = 1,
                    skill1Level = 1,
                    skill2Level = 1,
                    skill3Level = 1,
                    itemArmor = 0,
                    itemWeapon = 0,
                    itemArtifact = 0
                };
                // The record is given the catalog character through SetListSkill. A separate
                // CharacterModel copied from the catalog entry, with its level and evolution, is
                // then passed to GetListSkill, so the player's character is a distinct object from
                // the catalog one.
                heroDB.SetListSkill(_char);
                CharacterModel _charMod = new CharacterModel();
                _charMod.CopyDataFromOtherChar(_char);
                _charMod.level = _char.level;
                _charMod.evolutionLevel = _char.evolutionLevel;

                heroDB.GetListSkill(_charMod);
                // The hero is registered in three collections and then saved; code that removes or
                // edits heroes has to keep all three in step.
                GameDataManager.GetInstance().playerData.listMainHeroesDB[heroDB.charID] = heroDB;
                PlayerManager.GetInstance().listMainHeroes.Add(heroDB);
                GameDataManager.GetInstance().playerData.listMainCharacter.AddNewCharacterModel(_charMod);

                PlayerManager.GetInstance().SaveMainHeroes(heroDB);

                GameNotifiManager.GetInstance().changeHero = true;
            }
        }

        /// <summary>
        /// Looks up the owned record by the item's counterID; if the player has no such record the
        /// method returns without changing anything.
        /// </summary>
        public void SellItem(ItemModel _itemSell, int amount) {
            if (!GameDataManager.GetInstance().playerData.listAllItemsDB.TryGetValue(_itemSell.counterID, out ItemsDBModel itemDb)) { return; }
            // Lowers both the saved record and the passed model by the same amount, e.g. 10 owned,
            // selling 4 leaves 6 in each; no currency is credited here.
            itemDb.numb -= amount;
            _itemSell.numb -= amount;
            PlayerManager.GetInstance().SaveItems(itemDb);
            // Signals item changes and reloads the item tab only when it is open.
            GameNotifiManager.GetInstance().changeItem = true;
            if (ListItemTabController.instance != null)
                ListItemTabController.instance.ReloadItemList();
        }
    }
}
