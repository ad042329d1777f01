using System;
using System.IO;
using Play;
using solrezo.DataManager;
using solrezo.model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game through play/ with a fresh save folder, as a first launch on a new phone.
    /// </summary>
    public static class TestGame
    {
        public static string NewSaveFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Starts a new player's game (the tutorial battle) and returns its save folder. The engine's random numbers are
        /// seeded so that each test's battle plays the same way on every run.
        /// </summary>
        public static string StartNew()
        {
            string dir = NewSaveFolder();
            GameHost.Start(dir);
            UnityEngine.Random.InitState(1);
            return dir;
        }

        public static PlayerDataModel Player => GameDataManager.GetInstance().playerData._playerdata;

        /// <summary>Changes the player, saves and starts the game again from the save.</summary>
        public static void Restart(string dir, Action<PlayerDataModel> change)
        {
            change(Player);
            PlayerManager.GetInstance().SavePlayerData();
            GameHost.Start(dir);
        }

        /// <summary>
        /// A new player past the tutorial, restarted at Home; returns the save folder. The tutorial
        /// battle turns auto skill off; these players keep the default (on).
        /// </summary>
        public static string StartPastTutorial(Action<PlayerDataModel> change = null)
        {
            string dir = StartNew();
            PlayerPrefs.SetInt("AutoSkill", 1);
            Restart(dir, p =>
            {
                p.Tutorial = 9;
                change?.Invoke(p);
            });
            UnityEngine.Random.InitState(1);
            return dir;
        }

        /// <summary>The text of the Text or TMP_Text label on the object, else in its children.</summary>
        public static string Label(string path, bool activeOnly = true)
        {
            GameObject go = GameHost.Find(path, activeOnly);
            Assert.NotNull(go);
            Text text = go.GetComponent<Text>();
            TMP_Text tmp = go.GetComponent<TMP_Text>();
            if (text == null && tmp == null)
            {
                text = go.GetComponentInChildren<Text>();
                tmp = go.GetComponentInChildren<TMP_Text>();
            }
            return text != null ? text.text : tmp.text;
        }

        public static void Click(string path)
        {
            Assert.Equal("ok", Program.Run("click " + path));
        }

        public static void Claim(BonusItems.BonusItemType type, int id, int numb)
        {
            GameItemManager.GetInstance().ClaimBonusItem(new BonusItems { bonusItemTypes = type, itemID = id, numbItems = numb }, false);
        }
    }
}
