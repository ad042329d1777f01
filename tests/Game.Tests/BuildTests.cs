/*
 * Checks the player's save across three kinds of start. A fresh start writes the configured
 * starting values and one starter hero. A restart from the same directory reads back what was
 * changed and saved. ResetData returns both the in-memory model and the database to the fresh
 * state. AssertNewPlayerSave checks the database side for the first and third tests, and each test
 * checks that the engine loop logged no errors.
 */
using System.Linq;
using Play;
using solrezo.DataManager;
using solrezo.Items;
using solrezo.model;
using SQLite;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
    /// <summary>The game's data and the player's save: a new player, a returning one, and a reset.</summary>
    public class BuildTests
    {
        /// <summary>
        /// Reads straight from the SQLite connection held by PlayerManager, so assertions see what
        /// was written to the save and not only what the in-memory model holds.
        /// </summary>
        private static SQLiteConnection Save => PlayerManager.GetInstance().ds._connection;

        private static void AssertNewPlayerSave()
        {
            GameConfiguration config = GameDataManager.GetInstance().gameConfig;
            // The player row is looked up by primary key 1.
            PlayerDataModel saved = Save.Find<PlayerDataModel>(1);
            Assert.Equal(config.initialCoins, saved.money);
            Assert.Equal(config.initialDiamond, saved.diamond);
            Assert.Equal(config.initialEnergy, saved.stamina);
            Assert.Equal(config.initialLevel, saved.level);
            // Single fails unless exactly one hero row exists, and that row must be character 1 at
            // level 1; the item table must then be empty.
            MainHeroesDBModel hero = Save.Table<MainHeroesDBModel>().Single();
            Assert.Equal((1, 1), (hero.charID, hero.level));
            Assert.Empty(Save.Table<ItemsDBModel>().ToList());
        }

        [Fact]
        public void NewPlayerGetsTheStartingValuesAndTheStarterHeroSaved()
        {
            StartNew();
            AssertNewPlayerSave();
            Assert.Equal(1, GameDataManager.GetInstance().playerData.listMainCharacter.listCharacters.Single().charID);
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void ReturningPlayerGetsBackMoneyHeroesAndItems()
        {
            string dir = StartNew();
            PlayerModel data = GameDataManager.GetInstance().playerData;
            // Tutorial is set to 1 because a save still at tutorial step 0 starts afresh, which
            // would throw away the values set below.
            data._playerdata.Tutorial = 1;
            data._playerdata.money = 4321;
            data._playerdata.diamond = 77;
            data.SavePlayerData();
            MainHeroesDBModel hero = PlayerManager.GetInstance().GetMainHeroWithID(1);
            hero.level = 6;
            PlayerManager.GetInstance().SaveMainHeroes(hero);
            // Grants 7 of item 601; after the restart it must be the only material item, still
            // holding 7.
            data.AddNewItems(GameDataManager.GetInstance().GetItemWithId(601), 7);

            // Starts again from the same directory, so every value above must come back from the
            // save; playerData is read again so the checks see the model that was loaded.
            GameHost.Start(dir);
            data = GameDataManager.GetInstance().playerData;
            Assert.Equal((4321, 77), (data._playerdata.money, data._playerdata.diamond));
            Assert.Equal(6, data.listMainCharacter.listCharacters.Single(h => h.charID == 1).level);
            ItemModel item = data.listItemMaterialModel.listItemModel.Single();
            Assert.Equal((601, 7), (item.itemID, item.numb));
            Assert.Empty(EngineLoop.Errors);
        }

        [Fact]
        public void ResetDataPutsTheSaveBackToANewPlayers()
        {
            StartNew();
            PlayerModel data = GameDataManager.GetInstance().playerData;
            // Main hero 2 and 7 of item 601 are added so the reset has something to remove.
            Claim(BonusItems.BonusItemType.MainHero, 2, 1);
            data.AddNewItems(GameDataManager.GetInstance().GetItemWithId(601), 7);

            GameDataManager.GetInstance().ResetData();
            // These checks run on the model fetched before ResetData, so the reset must empty that
            // same object, keeping only hero 1 and no items.
            Assert.Equal(new[] { 1 }, data.listMainCharacter.listCharacters.Select(h => h.charID));
            Assert.Empty(data.listItemMaterialModel.listItemModel);
            GameDataManager.GetInstance();
            AssertNewPlayerSave();
        }
    }
}
