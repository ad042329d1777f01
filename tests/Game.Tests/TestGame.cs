using System;
using System.IO;
using Play;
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
        /// Starts a new player's game and returns its save folder. The engine's random numbers are
        /// seeded so that each test's battle plays the same way on every run.
        /// </summary>
        public static string StartNew()
        {
            string dir = NewSaveFolder();
            GameHost.Start(dir);
            UnityEngine.Random.InitState(1);
            return dir;
        }
    }
}
