/*
 * Lazily built singleton that loads every static game catalogue (characters, allies, item types,
 * enemies, levels, quests) from JSON text assets with FullSerializer, builds player data from the
 * game config and wakes the craft and loot box managers. GameDataManagerGetDataStart does these
 * steps spread over several frames, GetInstance does them at once; whichever runs first creates
 * the instance, and the other then reuses it. The lookup methods scan these lists linearly and
 * return the first match or null. ResetData clears dependent managers and drops the instance so
 * the next access rebuilds everything.
 */
using System.Collections;
using Facebook.Unity;
using FullSerializer;
using solrezo.Character;
using solrezo.Items;
using solrezo.model;
using Solrezo.UI.Ingame.Data;
using UnityEngine;

namespace solrezo.DataManager
{
    public class GameDataManager
    {
        private static GameDataManager instance;

        /// <summary>
        /// Level chosen on the map; EnemyWaveManager reads it to load the level outside the
        /// tutorial.
        /// </summary>
        public LevelSaveModel curLevelSelect;
        public LevelModel levelSelect;
        public PlayerModel playerData;

        #region GameData

        public GameConfiguration gameConfig { get; set; }

        public string SplashScene = "Splash";
        public string HomeScene = "HomeScene";
        public string TutorialScene = "TutorialScene";

        //characters
        private ListCharacter listMainCharacter { get; set; }
        private ListCharacter listSupportCharacter { get; set; }

        public ListCharacter GetListMainCharacter()
        {
            return listMainCharacter;
        }

        public ListCharacter GetlistSupportCharacter()
        {
            return listSupportCharacter;
        }

        //Items
        private ListItemModel lisItemWeaponModel { get; set; }
        private ListItemModel lisItemArmorModel { get; set; }
        private ListItemModel lisItemArtifactModel { get; set; }
        private ListItemModel lisItemMaterialModel { get; set; }

        public ListItemModel GetlisItemWeaponModel()
        {
            return lisItemWeaponModel;
        }

        public ListItemModel GetlisItemArmorModel()
        {
            return lisItemArmorModel;
        }

        //item
        public ListItemModel GetlisItemArtifactModel()
        {
            return lisItemArtifactModel;
        }

        public ListItemModel GetlisItemMaterialModel()
        {
            return lisItemMaterialModel;
        }

        //quest
        private ListQuestModel _listCompleteQuestModel { get; set; }
        private ListQuestModel _listDailyQuestModel { get; set; }

        public ListQuestModel GetListQuestModel()
        {
            return _listCompleteQuestModel;
        }

        public ListQuestModel GetListDailyQuestModel()
        {
            return _listDailyQuestModel;
        }

        //Level

        ///Characters: Enemies
        private ListEnemy listEnemy { get; set; }

        public ListEnemy GetlistEnemy()
        {
            return listEnemy;
        }

        /// <summary>
        /// Replaced by the list loaded in GetGameData.
        /// </summary>
        public solrezo.model.ListLevelSave _listLevelSave= new ListLevelSave();

        #endregion


        /// <summary>
        /// The instance is stored before its data is filled, so a GetInstance call during the waits
        /// here gets the same object with only gameConfig loaded; callers should wait for this
        /// coroutine to finish first.
        /// </summary>
        public static IEnumerator GameDataManagerGetDataStart()
        {
            if (instance == null)
            {
                var fs = new fsSerializer();
                instance = new GameDataManager();
                instance.gameConfig =
                    FileUtils.LoadJsonFileWithtextAsset<GameConfiguration>(fs,
                        GameTextAssets.GetInstance().GetGameConfig());
                yield return new WaitForEndOfFrame();
                instance.GetGameData();
                yield return new WaitForSeconds(0.15f);
                instance.playerData = new PlayerModel();
                instance.playerData.GetPlayerData(instance.gameConfig);
                yield return new WaitForSeconds(0.15f);
                CraftManager.GetInstance();
                yield return new WaitForSeconds(0.15f);
                LootBoxManager.GetInstance();
                yield return new WaitForSeconds(0.15f);
            }

            // Yielded even when the instance already existed, so a caller waiting on this
            // coroutine always gets a final value.
            yield return true;
        }

        /// <summary>
        /// Synchronous path doing the same loading steps with no frame waits.
        /// </summary>
        public static GameDataManager GetInstance()
        {
            if (instance == null)
            {
                var fs = new fsSerializer();
                instance = new GameDataManager();
                instance.gameConfig =
                    FileUtils.LoadJsonFileWithtextAsset<GameConfiguration>(fs,
                        GameTextAssets.GetInstance().GetGameConfig());
                instance.GetGameData();
                instance.playerData = new PlayerModel();
                instance.playerData.GetPlayerData(instance.gameConfig);
                CraftManager.GetInstance();
                LootBoxManager.GetInstance();
            }

            return instance;
        }

        /// <summary>
        /// Every catalogue is read from the GameTextAssets provider; the flag loops below run after
        /// loading and assume the character and enemy lists are non-null.
        /// </summary>
        private void GetGameData()
        {
            var fs = new fsSerializer();
            var textAsset = GameTextAssets.GetInstance();
            // Heros
            // Load data listMainCharacter từ file json
            listMainCharacter = FileUtils.LoadJsonFileWithtextAsset<ListCharacter>(fs, textAsset.GetGameCharacters());
            listSupportCharacter = FileUtils.LoadJsonFileWithtextAsset<ListCharacter>(fs, textAsset.GetGameAllies());

            //items
            lisItemWeaponModel = FileUtils.LoadJsonFileWithtextAsset<ListItemModel>(fs, textAsset.GetGameItemsWeapon());
            lisItemArmorModel = FileUtils.LoadJsonFileWithtextAsset<ListItemModel>(fs, textAsset.GetGameItemsArmor());
            lisItemArtifactModel =
                FileUtils.LoadJsonFileWithtextAsset<ListItemModel>(fs, textAsset.GetGameItemsArtifact());
            lisItemMaterialModel =
                FileUtils.LoadJsonFileWithtextAsset<ListItemModel>(fs, textAsset.GetGameItemsMaterial());

            listEnemy = FileUtils.LoadJsonFileWithtextAsset<ListEnemy>(fs, textAsset.GetgameEnemies());
            
            _listLevelSave = FileUtils.LoadJsonFileWithtextAsset<ListLevelSave>(fs, textAsset.GetListAllLevel());

            //Quests
            _listCompleteQuestModel =
                FileUtils.LoadJsonFileWithtextAsset<ListQuestModel>(fs, textAsset.GetListCompleteQuest());
            _listDailyQuestModel = FileUtils.LoadJsonFileWithtextAsset<ListQuestModel>(fs, textAsset.GetListDailyQuest());


            for (var i = 0; i < listMainCharacter.listCharacters.Count; i++)
            {
                listMainCharacter.listCharacters[i].isSupport = false;
            }

            // Allies are always marked as support and unequipped, whatever their JSON says.
            for (var i = 0; i < listSupportCharacter.listCharacters.Count; i++)
            {
                listSupportCharacter.listCharacters[i].isSupport = true;
                listSupportCharacter.listCharacters[i].equip = false;
            }

            for (int i = 0; i < listEnemy.listEnemy.Count; i++)
            {
                // Keeps each enemy's base health in trueBlood, since EnemyWaveManager overwrites
                // blood with a difficulty-scaled value on each spawn.
                listEnemy.listEnemy[i].trueBlood = listEnemy.listEnemy[i].blood;
            }

            MPHelper.DebugLog("main heros: " + listMainCharacter.listCharacters.Count);
            MPHelper.DebugLog("allies heros: " + listSupportCharacter.listCharacters.Count);
            MPHelper.DebugLog("items weapon: " + lisItemWeaponModel.listItemModel.Count);
            MPHelper.DebugLog("items armor: " + lisItemArmorModel.listItemModel.Count);
            MPHelper.DebugLog("items artifact: " + lisItemArtifactModel.listItemModel.Count);
            MPHelper.DebugLog("items material: " + lisItemMaterialModel.listItemModel.Count);
            MPHelper.DebugLog("enemy count: " + listEnemy.listEnemy.Count);
        }

        /// <summary>
        /// Returns the catalogue object itself, so changes made by callers are seen by later
        /// lookups.
        /// </summary>
        public EnemyModel GetEnemyWithID(int enemyID)
        {
            for (int j = 0; j < listEnemy.listEnemy.Count; j++)
            {
                if (listEnemy.listEnemy[j].charID == enemyID)
                {
                    return listEnemy.listEnemy[j];
                }
            }

            return null;
        }

        public CharacterModel GetMainHero()
        {
            // When the player owns main heroes, only those are searched and no match returns null;
            // the full catalogue is searched only when the player's list is empty.
            if (playerData != null && playerData.listMainCharacter.listCharacters.Count > 0)
            {
                for (int i = 0; i < playerData.listMainCharacter.listCharacters.Count; i++)
                {
                    if (playerData.listMainCharacter.listCharacters[i].charID == playerData._playerdata.mainHero)
                    {
                        return playerData.listMainCharacter.listCharacters[i];
                    }
                }

                return null;
            }

            for (int i = 0; i < listMainCharacter.listCharacters.Count; i++)
            {
                if (listMainCharacter.listCharacters[i].charID == playerData._playerdata.mainHero)
                {
                    return listMainCharacter.listCharacters[i];
                }
            }

            return null;
        }

        public CharacterModel GetMainHeroWithId(int idHero)
        {
            for (int i = 0; i < listMainCharacter.listCharacters.Count; i++)
            {
                if (listMainCharacter.listCharacters[i].charID == idHero)
                {
                    return listMainCharacter.listCharacters[i];
                }
            }

            return null;
        }

        public CharacterModel GetAlliesHeroWithID(int idAllies)
        {
            for (int i = 0; i < listSupportCharacter.listCharacters.Count; i++)
            {
                if (listSupportCharacter.listCharacters[i].charID == idAllies)
                {
                    return listSupportCharacter.listCharacters[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Searches weapons, then armor, artifacts and materials; an id present in two lists
        /// resolves to the earlier list.
        /// </summary>
        public ItemModel GetItemWithId(int itemID)
        {
            for (int i = 0; i < lisItemWeaponModel.listItemModel.Count; i++)
            {
                if (lisItemWeaponModel.listItemModel[i].itemID == itemID)
                {
                    return lisItemWeaponModel.listItemModel[i];
                }
            }

            for (int i = 0; i < lisItemArmorModel.listItemModel.Count; i++)
            {
                if (lisItemArmorModel.listItemModel[i].itemID == itemID)
                {
                    return lisItemArmorModel.listItemModel[i];
                }
            }

            for (int i = 0; i < lisItemArtifactModel.listItemModel.Count; i++)
            {
                if (lisItemArtifactModel.listItemModel[i].itemID == itemID)
                {
                    return lisItemArtifactModel.listItemModel[i];
                }
            }

            for (int i = 0; i < lisItemMaterialModel.listItemModel.Count; i++)
            {
                if (lisItemMaterialModel.listItemModel[i].itemID == itemID)
                {
                    return lisItemMaterialModel.listItemModel[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Dependent managers are reset first while this instance is still cached; clearing the
        /// instance last makes the next GetInstance reload all catalogues and player data.
        /// </summary>
        public void ResetData()
        {
            //Reset loot box data
            LootBoxManager.GetInstance().ResetData();

            //Reset black market data
            BlackMarketManager.GetInstance().ResetData();

            //Reset quest data
            ResetQuestData();

            //Reset player data
            playerData.ResetData();
            
            //Xóa cache instance data manager
            instance = null;
        }

        private void ResetQuestData()
        {
        }

        #region Time counter

        /// <summary>
        /// Formats a duration with as many fields as it needs, e.g. 45 gives "45", 125 gives
        /// "02:05", 3725 gives "01:02:05".
        /// </summary>
        public string ForMatTimeCounter(int seconds)
        {
            // Chỉ hiển thị giây
            if (seconds < 60)
            {
                return seconds.ToString("00");
            }

            // Hiển thị: phút + giây
            if (seconds < 3600)
            {
                System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);
                return string.Format("{0:D2}:{1:D2}",
                    t.Minutes,
                    t.Seconds);
            }

            // Hiển thị: giờ + phút + giây
            if (seconds < 86400)
            {
                System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);
                return string.Format("{0:D2}:{1:D2}:{2:D2}",
                    t.Hours,
                    t.Minutes,
                    t.Seconds);
            }
            else
            {
                // Hiển thị: tổng số giờ + phút + giây
                System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);

                // From a full day up, total hours are used so the day is not lost, e.g. 90000
                // gives "25:00:00".
                return string.Format("{0:D2}:{1:D2}:{2:D2}",
                    (int) t.TotalHours,
                    t.Minutes,
                    t.Seconds);
            }
        }

        #endregion

        #region Craft item

        /// <summary>
        /// Fixed material price per rarity; any other value is priced like Common.
        /// </summary>
        public int GetMaterialPrice(GameItemsType gameItemType)
        {
            switch (gameItemType)
            {
                case GameItemsType.Common:
                    return 5;
                case GameItemsType.Rare:
                    return 25;
                case GameItemsType.Epic:
                    return 125;
                case GameItemsType.Legendary:
                    return 650;
                default:
                    return 5;
            }
        }

        #endregion
    }
}
